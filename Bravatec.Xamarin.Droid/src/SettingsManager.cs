/*
 * Stores app data as files in the app's Personal folder: plain text by file name, and passwords
 * encrypted with SecurePassword in one file per user. It also reports the current network type.
 * Each file method swallows errors and returns false or "" instead.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using Android.Net;
using Android.App;
using Bravatec.Xamarin.Droid;
using Bravatec.Xamarin.Forms;

[assembly: Xamarin.Forms.Dependency(typeof(Bravatec.Xamarin.Droid.SettingsManager))]
namespace Bravatec.Xamarin.Droid
{
    public class SettingsManager : ISettingsManager
    {
        /// <summary>
        /// Any exception from path building or writing gives false.
        /// </summary>
        public bool Save(string filename, string text)
        {
            try
            {
                var documentsPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
                var filePath = System.IO.Path.Combine(documentsPath, filename);

                System.IO.File.WriteAllText(filePath, text);

                return true;
            }
            catch { }

            return false;
        }

        public string Load(string filename)
        {
            try
            {
                var documentsPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
                var filePath = System.IO.Path.Combine(documentsPath, filename);

                // A missing file and a read error both give "".
                if (System.IO.File.Exists(filePath))
                {
                    return System.IO.File.ReadAllText(filePath);
                }
            }
            catch { }

            return "";
        }

        public string LoadPassword(string Username)
        {
            try
            {
                // The trimmed, lowercased name serves as both the file name and the encryption
                // password, so "ADMIN " and "admin" share one file.
                Username = Username.Trim().ToLower();

                var documentsPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
                var filePath = System.IO.Path.Combine(documentsPath, Username);

                if (System.IO.File.Exists(filePath))
                {
                    // A decryption error is caught below and gives "".
                    return SecurePassword.Decrypt(System.IO.File.ReadAllText(filePath), Username);
                }

                return "";
            }
            catch { return ""; }
        }

        public bool SavePassword(string Username, string Password)
        {
            try
            {
                // The same normalization as LoadPassword, so both methods resolve the same file
                // and key.
                Username = Username.Trim().ToLower();

                var documentsPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
                var filePath = System.IO.Path.Combine(documentsPath, Username);

                var data = SecurePassword.Encrypt(Password, Username);

                System.IO.File.WriteAllText(filePath, data);

                return true;
            }
            catch { return false; }
        }

        public string InternetConnectionStatus()
        {
            // Wi-Fi is checked first, so a device connected to both networks reports "wifi".
            var connectivityManager = (ConnectivityManager)Android.App.Application.Context.GetSystemService(Android.Content.Context.ConnectivityService);
            var wifi = connectivityManager.GetNetworkInfo(ConnectivityType.Wifi);
            if(wifi != null && wifi.IsConnected)
            {
                return "wifi";
            }

            var mobile = connectivityManager.GetNetworkInfo(ConnectivityType.Mobile);
            if(mobile != null && mobile.IsConnected)
            {
                return "cellular";
            }

            return "no connection";
        }
    }
}
