// Device stand-in for Android.Media members: ExifInterface (orientation read from the JPEG's APP1 block), Orientation, MediaPlayer.ErrorEventArgs.
using System;
using System.IO;
using System.Text;

namespace Android.Media
{
    public enum Orientation { Undefined = 0, Normal = 1, FlipHorizontal = 2, Rotate180 = 3, FlipVertical = 4, Transpose = 5, Rotate90 = 6, Transverse = 7, Rotate270 = 8 }

    public enum MediaError { Unknown = 1 }

    public class MediaPlayer : Java.Lang.Object
    {
        public class ErrorEventArgs : EventArgs
        {
            public ErrorEventArgs(bool handled, MediaPlayer mp, MediaError what, int extra) { Handled = handled; Mp = mp; What = what; Extra = extra; }
            public bool Handled { get; set; }
            public MediaPlayer Mp { get; }
            public MediaError What { get; }
            public int Extra { get; }
        }
    }

    public class ExifInterface : Java.Lang.Object
    {
        public const string TagOrientation = "Orientation";
        readonly int? orientation;

        public ExifInterface(string filename) { orientation = ReadOrientation(File.ReadAllBytes(filename)); }

        /// <summary>
        /// Only the orientation tag is read, so any other tag gives defaultValue here, and so does
        /// a file that is not JPEG. Android's ExifInterface reads all tags.
        /// </summary>
        public int GetAttributeInt(string tag, int defaultValue) => tag == TagOrientation && orientation.HasValue ? orientation.Value : defaultValue;

        /// <summary>Tag 0x0112 of IFD0 in the JPEG's "Exif" APP1 segment, or null.</summary>
        static int? ReadOrientation(byte[] b)
        {
            try
            {
                if (b[0] != 0xFF || b[1] != 0xD8) return null;
                for (int p = 2; b[p] == 0xFF && b[p + 1] != 0xDA; p += 2 + (b[p + 2] << 8 | b[p + 3]))
                {
                    if (b[p + 1] != 0xE1 || Encoding.ASCII.GetString(b, p + 4, 4) != "Exif") continue;
                    int t = p + 10;
                    bool le = b[t] == (byte)'I';
                    int U16(int o) => le ? b[o] | b[o + 1] << 8 : b[o] << 8 | b[o + 1];
                    int ifd = t + (le ? U16(t + 4) | U16(t + 6) << 16 : U16(t + 4) << 16 | U16(t + 6));
                    for (int i = 0; i < U16(ifd); i++)
                        if (U16(ifd + 2 + i * 12) == 0x0112) return U16(ifd + 2 + i * 12 + 8);
                    return null;
                }
            }
            catch (IndexOutOfRangeException) { }
            return null;
        }
    }
}
