// Device stand-in for Android.Graphics members: Color, Bitmap, BitmapFactory, Matrix (SkiaSharp underneath), Canvas, Paint, Path (recorded for the screen).
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using SkiaSharp;

namespace Android.Graphics
{
    public struct Color
    {
        public Color(int r, int g, int b) : this(r, g, b, 255) { }
        public Color(int r, int g, int b, int a) { R = (byte)r; G = (byte)g; B = (byte)b; A = (byte)a; }
        public byte R { get; }
        public byte G { get; }
        public byte B { get; }
        public byte A { get; }
        public static Color Transparent => new Color(0, 0, 0, 0);
        public override string ToString() => A == 0 ? "transparent" : A == 255 ? $"#{R:X2}{G:X2}{B:X2}" : $"#{A:X2}{R:X2}{G:X2}{B:X2}";
    }

    public sealed class Bitmap : Java.Lang.Object
    {
        public sealed class CompressFormat
        {
            internal readonly SKEncodedImageFormat Format;
            CompressFormat(SKEncodedImageFormat format) { Format = format; }
            public static readonly CompressFormat Jpeg = new CompressFormat(SKEncodedImageFormat.Jpeg);
            public static readonly CompressFormat Png = new CompressFormat(SKEncodedImageFormat.Png);
        }

        internal readonly SKBitmap Sk;
        internal Bitmap(SKBitmap sk) { Sk = sk; }
        public int Width => Sk.Width;
        public int Height => Sk.Height;
        protected override void Dispose(bool disposing) => Sk.Dispose();
        public void Recycle() => Sk.Dispose();

        public bool Compress(CompressFormat format, int quality, Stream stream)
        {
            using (var data = Sk.Encode(format.Format, quality))
            {
                if (data == null) return false;
                data.SaveTo(stream);
                return true;
            }
        }

        public Task<bool> CompressAsync(CompressFormat format, int quality, Stream stream) => Task.Run(() => Compress(format, quality, stream));

        public static Bitmap CreateScaledBitmap(Bitmap src, int dstWidth, int dstHeight, bool filter) =>
            new Bitmap(src.Sk.Resize(new SKImageInfo(dstWidth, dstHeight), new SKSamplingOptions(filter ? SKFilterMode.Linear : SKFilterMode.Nearest)));

        /// <summary>The (x, y, width, height) part of source transformed by m, moved so that it starts at 0,0.</summary>
        public static Bitmap CreateBitmap(Bitmap source, int x, int y, int width, int height, Matrix m, bool filter)
        {
            var bounds = m.M.MapRect(new SKRect(0, 0, width, height));
            var result = new SKBitmap((int)Math.Round(bounds.Width), (int)Math.Round(bounds.Height));
            using (var canvas = new SKCanvas(result))
            using (var image = SKImage.FromBitmap(source.Sk))
            {
                canvas.Translate(-bounds.Left, -bounds.Top);
                canvas.Concat(m.M);
                canvas.DrawImage(image, new SKRect(x, y, x + width, y + height), new SKRect(0, 0, width, height),
                    new SKSamplingOptions(filter ? SKFilterMode.Linear : SKFilterMode.Nearest));
            }
            return new Bitmap(result);
        }
    }

    public static class BitmapFactory
    {
        public class Options : Java.Lang.Object
        {
            public bool InJustDecodeBounds { get; set; }
            public int InSampleSize { get; set; }
            public int OutWidth { get; set; }
            public int OutHeight { get; set; }
        }

        public static Bitmap DecodeFile(string pathName) => DecodeFile(pathName, null);
        public static Bitmap DecodeFile(string pathName, Options opts) =>
            File.Exists(pathName) ? Decode(File.ReadAllBytes(pathName), opts) : null;

        public static Bitmap DecodeByteArray(byte[] data, int offset, int length) => DecodeByteArray(data, offset, length, null);
        public static Bitmap DecodeByteArray(byte[] data, int offset, int length, Options opts) =>
            Decode(new ReadOnlySpan<byte>(data, offset, length).ToArray(), opts);

        static Bitmap Decode(byte[] bytes, Options opts)
        {
            using (var codec = SKCodec.Create(new MemoryStream(bytes)))
            {
                if (codec == null) return null;
                var sample = 1;
                while (opts != null && sample * 2 <= opts.InSampleSize) sample *= 2;
                int width = codec.Info.Width / sample, height = codec.Info.Height / sample;
                // OutWidth and OutHeight are the size after InSampleSize, even with
                // InJustDecodeBounds, where Android reports the unscaled size: 4000x3000 with
                // InSampleSize 4 gives 1000x750 here and 4000x3000 there.
                if (opts != null) { opts.OutWidth = width; opts.OutHeight = height; }
                if (opts != null && opts.InJustDecodeBounds) return null;
                var full = SKBitmap.Decode(codec);
                if (full == null || sample == 1) return full == null ? null : new Bitmap(full);
                using (full) return new Bitmap(full.Resize(new SKImageInfo(width, height), new SKSamplingOptions(SKFilterMode.Linear)));
            }
        }
    }

    public class Matrix : Java.Lang.Object
    {
        internal SKMatrix M = SKMatrix.Identity;
        public bool PreRotate(float degrees)
        {
            M = M.PreConcat(SKMatrix.CreateRotationDegrees(degrees));
            return true;
        }
    }

    public class Path : Java.Lang.Object
    {
        public enum Direction { Cw, Ccw }
        internal float Radius;
        /// <summary>
        /// Only the radius is kept, and a later call replaces it; x, y and dir are ignored, whereas
        /// Android adds a circle contour to the path.
        /// </summary>
        public void AddCircle(float x, float y, float radius, Direction dir) => Radius = radius;
    }

    public class Paint : Java.Lang.Object
    {
        public enum Style { Fill, Stroke, FillAndStroke }
        internal Style PaintStyle;
        public bool AntiAlias { get; set; }
        public float StrokeWidth { get; set; }
        /// <summary>
        /// Defaults to all-zero, which shows as transparent, whereas a new Android Paint draws
        /// opaque black.
        /// </summary>
        public Color Color { get; set; }
        public void SetStyle(Style style) => PaintStyle = style;
    }

    /// <summary>Records what is drawn, for the device's text screen.</summary>
    public class Canvas : Java.Lang.Object
    {
        public List<string> Drawn { get; } = new List<string>();
        /// <summary>
        /// Does nothing here, whereas Android's Restore undoes the clips and matrix changes made
        /// since Save. Save here returns the number of recorded entries, not a save depth.
        /// </summary>
        public int Save() => Drawn.Count;
        public void Restore() { }
        public bool ClipPath(Path path)
        {
            Drawn.Add($"circle clip r={path.Radius}");
            return true;
        }
        public void DrawPath(Path path, Paint paint) =>
            Drawn.Add(paint.PaintStyle == Paint.Style.Stroke ? $"border w={paint.StrokeWidth} colour={paint.Color}" : $"circle fill colour={paint.Color}");
    }
}

namespace Android.Graphics.Drawables
{
    public class Drawable : Java.Lang.Object { }
}
