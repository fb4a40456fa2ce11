// Stand-in for the Android platform (Mono.Android): Android.Graphics.Bitmap and BitmapFactory.
// Real pixels (ARGB ints); files and streams are decoded and encoded through System.Drawing (libgdiplus under Mono).
using System;
using System.IO;
using System.Runtime.InteropServices;
using Android.App;
using Android.Content.Res;
using SD = System.Drawing;

namespace Android.Graphics
{
    public sealed class Bitmap : Java.Lang.Object
    {
        internal int[] Pixels;

        Bitmap(int width, int height, Config config)
        {
            if (width <= 0 || height <= 0) throw new ArgumentException("width and height must be > 0");
            Width = width;
            Height = height;
            BitmapConfig = config ?? Config.Argb8888;
            Pixels = new int[width * height];
        }

        public int Width { get; }
        public int Height { get; }
        public int RowBytes => Width * 4;
        public bool IsRecycled { get; private set; }
        internal Config BitmapConfig { get; }

        public void Recycle() { IsRecycled = true; }

        int[] Live => IsRecycled ? throw new InvalidOperationException("Can't call on a recycled bitmap") : Pixels;

        public int GetPixel(int x, int y)
        {
            Check(x, y);
            return Live[y * Width + x];
        }

        public void SetPixel(int x, int y, int color)
        {
            Check(x, y);
            Live[y * Width + x] = color;
        }

        /// <summary>
        /// The rectangle is not checked against the bitmap here. A span past the right edge reads
        /// on into the next row, where Android throws IllegalArgumentException.
        /// </summary>
        public void GetPixels(int[] pixels, int offset, int stride, int x, int y, int width, int height)
        {
            var src = Live;
            for (int r = 0; r < height; r++)
                Array.Copy(src, (y + r) * Width + x, pixels, offset + r * stride, width);
        }

        void Check(int x, int y)
        {
            if (x < 0 || x >= Width) throw new ArgumentException("x must be < bitmap.width()");
            if (y < 0 || y >= Height) throw new ArgumentException("y must be < bitmap.height()");
        }

        /// <summary>
        /// isMutable is ignored, so SetPixel works on every copy. Android returns an immutable
        /// bitmap when the flag is false, and SetPixel on it throws.
        /// </summary>
        public Bitmap Copy(Config config, bool isMutable)
        {
            var b = new Bitmap(Width, Height, config);
            Array.Copy(Live, b.Pixels, Pixels.Length);
            return b;
        }

        public static Bitmap CreateBitmap(int width, int height, Config config) => new Bitmap(width, height, config);

        public static Bitmap CreateBitmap(Bitmap source, int x, int y, int width, int height)
        {
            if (x + width > source.Width) throw new ArgumentException("x + width must be <= bitmap.width()");
            if (y + height > source.Height) throw new ArgumentException("y + height must be <= bitmap.height()");
            var b = new Bitmap(width, height, source.BitmapConfig);
            source.GetPixels(b.Pixels, 0, width, x, y, width, height);
            return b;
        }

        // 最近傍で拡大縮小 (filter は無視)
        public static Bitmap CreateScaledBitmap(Bitmap src, int dstWidth, int dstHeight, bool filter)
        {
            var b = new Bitmap(dstWidth, dstHeight, src.BitmapConfig);
            var p = src.Live;
            for (int y = 0; y < dstHeight; y++)
                for (int x = 0; x < dstWidth; x++)
                    b.Pixels[y * dstWidth + x] = p[(int)((long)y * src.Height / dstHeight) * src.Width + (int)((long)x * src.Width / dstWidth)];
            return b;
        }

        /// <summary>Writes real PNG or JPEG bytes.</summary>
        public bool Compress(CompressFormat format, int quality, Stream stream)
        {
            using (var img = ToDrawing())
            {
                if (format == CompressFormat.Jpeg)
                {
                    var codec = Array.Find(SD.Imaging.ImageCodecInfo.GetImageEncoders(), c => c.FormatID == SD.Imaging.ImageFormat.Jpeg.Guid);
                    var ps = new SD.Imaging.EncoderParameters(1);
                    ps.Param[0] = new SD.Imaging.EncoderParameter(SD.Imaging.Encoder.Quality, (long)Math.Max(0, Math.Min(100, quality)));
                    img.Save(stream, codec, ps);
                }
                else
                    img.Save(stream, SD.Imaging.ImageFormat.Png);
            }
            return true;
        }

        internal SD.Bitmap ToDrawing()
        {
            var img = new SD.Bitmap(Width, Height, SD.Imaging.PixelFormat.Format32bppArgb);
            var data = img.LockBits(new SD.Rectangle(0, 0, Width, Height), SD.Imaging.ImageLockMode.WriteOnly, SD.Imaging.PixelFormat.Format32bppArgb);
            for (int y = 0; y < Height; y++)
                Marshal.Copy(Live, y * Width, data.Scan0 + y * data.Stride, Width);
            img.UnlockBits(data);
            return img;
        }

        internal static Bitmap FromDrawing(SD.Image image, int sample)
        {
            using (var src = new SD.Bitmap(image))
            {
                int w = Math.Max(1, src.Width / sample), h = Math.Max(1, src.Height / sample);
                var b = new Bitmap(w, h, Config.Argb8888);
                var data = src.LockBits(new SD.Rectangle(0, 0, src.Width, src.Height), SD.Imaging.ImageLockMode.ReadOnly, SD.Imaging.PixelFormat.Format32bppArgb);
                var row = new int[src.Width];
                for (int y = 0; y < h; y++)
                {
                    Marshal.Copy(data.Scan0 + y * sample * data.Stride, row, 0, src.Width);
                    for (int x = 0; x < w; x++) b.Pixels[y * w + x] = row[x * sample];
                }
                src.UnlockBits(data);
                return b;
            }
        }

        public sealed class Config : Java.Lang.Object
        {
            readonly string name;
            Config(string name) { this.name = name; }
            public override string ToString() => name;
            public static Config Argb8888 { get; } = new Config("ARGB_8888");
        }

        public sealed class CompressFormat : Java.Lang.Object
        {
            readonly string name;
            CompressFormat(string name) { this.name = name; }
            public override string ToString() => name;
            public static CompressFormat Jpeg { get; } = new CompressFormat("JPEG");
            public static CompressFormat Png { get; } = new CompressFormat("PNG");
        }
    }

    public class BitmapFactory : Java.Lang.Object
    {
        public class Options : Java.Lang.Object
        {
            public int InSampleSize { get; set; }
            public bool InJustDecodeBounds { get; set; }
            public int OutWidth { get; set; }
            public int OutHeight { get; set; }
        }

        public static Bitmap DecodeFile(string pathName) => DecodeFile(pathName, null);

        // 開けない・読めないファイルは null (端末と同じ)
        public static Bitmap DecodeFile(string pathName, Options opts)
        {
            try
            {
                using (var s = File.OpenRead(pathName)) return DecodeStream(s, null, opts);
            }
            catch (IOException) { return null; }
            catch (UnauthorizedAccessException) { return null; }
        }

        public static Bitmap DecodeStream(Stream stream) => DecodeStream(stream, null, null);

        public static Bitmap DecodeStream(Stream stream, Rect outPadding, Options opts)
        {
            if (stream == null) return null;
            if (!stream.CanSeek)
            {
                var copy = new MemoryStream();
                stream.CopyTo(copy);
                copy.Position = 0;
                stream = copy;
            }
            SD.Image img;
            try { img = SD.Image.FromStream(stream); }
            catch (Exception e) when (e is ArgumentException || e is OutOfMemoryException || e is System.Runtime.InteropServices.ExternalException) { return null; }
            using (img)
            {
                if (opts != null)
                {
                    opts.OutWidth = img.Width;
                    opts.OutHeight = img.Height;
                    if (opts.InJustDecodeBounds) return null;
                }
                // InSampleSize は 2 の累乗に切り下げ
                int sample = 1;
                if (opts != null) while (sample * 2 <= opts.InSampleSize) sample *= 2;
                if (opts != null) { opts.OutWidth = Math.Max(1, img.Width / sample); opts.OutHeight = Math.Max(1, img.Height / sample); }
                return Bitmap.FromDrawing(img, sample);
            }
        }

        public static Bitmap DecodeByteArray(byte[] data, int offset, int length) => DecodeByteArray(data, offset, length, null);

        public static Bitmap DecodeByteArray(byte[] data, int offset, int length, Options opts)
        {
            using (var s = new MemoryStream(data, offset, length)) return DecodeStream(s, null, opts);
        }

        // 端末と同じく、見つからない id も読めない画像も null を返す
        public static Bitmap DecodeResource(Resources res, int id) => DecodeResource(res, id, null);

        public static Bitmap DecodeResource(Resources res, int id, Options opts)
        {
            // No density scaling is done here. Android scales a drawable from its folder's density
            // to the screen density unless the options say otherwise.
            string file = ResourceFile(id);
            return file == null ? null : DecodeFile(file, opts);
        }

        /// <summary>Not in the real API: the file of a drawable or mipmap id under AndroidHost.ResourcesDir, or null.</summary>
        internal static string ResourceFile(int id)
        {
            foreach (var kind in new[] { "drawable", "mipmap" })
            {
                string name = AndroidHost.ResourceName(kind, id);
                string dir = System.IO.Path.Combine(AndroidHost.ResourcesDir, kind);
                if (name == null || !Directory.Exists(dir)) continue;
                var files = Directory.GetFiles(dir, name + ".*");
                if (files.Length > 0) return files[0];
            }
            return null;
        }
    }
}
