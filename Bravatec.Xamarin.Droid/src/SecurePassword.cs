/*
 * Encrypts and decrypts strings with Rijndael. The key and IV are derived from a password through
 * Rfc2898DeriveBytes and a fixed salt, and ciphertext is passed around as Base64. Both directions
 * derive the key material the same way, so only the password used to encrypt recovers the text.
 */
using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.IO;

namespace Bravatec.Xamarin.Droid
{
    public static class SecurePassword
    {
        //THIS CALL RIGHT HERE NEVER CHANGE IT
        static readonly byte[] salt = Encoding.ASCII.GetBytes("Xamarin.iOS Version: 7.0.6.168");

        internal static string Encrypt(string textToEncrypt, string encryptionPassword)
        {
            var algorithm = GetAlgorithm(encryptionPassword);

            // Null or empty text gives "", and Decrypt maps "" back to "". The key is derived
            // first, so a null password throws even for empty text.
            if (string.IsNullOrEmpty(textToEncrypt))
                return "";

            var textBytes = Encoding.UTF8.GetBytes(textToEncrypt);

            byte[] encryptedBytes;
            using (var encryptor = algorithm.CreateEncryptor(algorithm.Key, algorithm.IV))
            {
                encryptedBytes = InMemoryCrypt(textBytes, encryptor);
            }

            return System.Convert.ToBase64String(encryptedBytes);
        }

        internal static string Decrypt(string encryptedText, string encryptionPassword)
        {
            var algorithm = GetAlgorithm(encryptionPassword);

            if (string.IsNullOrEmpty(encryptedText))
                return "";

            byte[] plainBytes;
            using (var decryptor = algorithm.CreateDecryptor(algorithm.Key, algorithm.IV))
            {
                // Input that isn't valid Base64 throws FormatException here.
                var binaryText = System.Convert.FromBase64String(encryptedText);
                plainBytes = InMemoryCrypt(binaryText, decryptor);
            }
            return Encoding.UTF8.GetString(plainBytes);
        }

        static byte[] InMemoryCrypt(byte[] data, ICryptoTransform transform)
        {
            // The using block disposes the CryptoStream first, which writes the final padded
            // block, so ToArray must come after it.
            MemoryStream memory = new MemoryStream();
            using (Stream stream = new CryptoStream(memory, transform, CryptoStreamMode.Write))
            {
                stream.Write(data, 0, data.Length);
            }
            return memory.ToArray();
        }

        static RijndaelManaged GetAlgorithm(string encryptionPassword)
        {
            // Create an encryption key from the encryptionPassword and salt.
            var key = new Rfc2898DeriveBytes(encryptionPassword, salt);

            // Declare that we are going to use the Rijndael algorithm with the key that we've just got.
            var algorithm = new RijndaelManaged();

            // RijndaelManaged defaults to a 256-bit key and a 128-bit block, so this takes 32 key
            // bytes and then the next 16 bytes of the same derived stream for the IV.
            int bytesForKey = algorithm.KeySize / 8;
            int bytesForIV = algorithm.BlockSize / 8;
            algorithm.Key = key.GetBytes(bytesForKey);
            algorithm.IV = key.GetBytes(bytesForIV);
            return algorithm;
        }
    }
}
