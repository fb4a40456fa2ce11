/*
 * Turns Android bitmaps into byte arrays for recognizers, and loads bitmaps from streams cropped
 * to a centred square. BitmapToGray and GrayScale both build a one-byte-per-pixel brightness array
 * through ImageToByte. They pass it, with the width and height, to a web service or to
 * ReadYQRCode's BitmapBinary. LoadAndResizeBitmap decodes using a sample size from
 * CalculateInSampleSize, then crops the result.
 */
using System;
using System.Linq;
using System.IO;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Provider;
using ReadYQRCode;

namespace LorlaLix
{
    public class UIImageToByte
    {
        /// <summary>
        /// 通过C#计算二值化算法把图像转化为灰度(网络服务）
        /// </summary>
        /// <returns>The to gray.</returns>
        /// <param name="cgImage">Cg image.</param>
        public static string BitmapToGray(BaseController controller, Bitmap cgImage)
        {
            // A null bitmap returns an empty string without calling the service.
            string ret = string.Empty;
            if (cgImage == null)
            {
                return ret;
            }  
            int width = cgImage.Width;
            int height = cgImage.Height;
            byte[] pixels = ImageToByte(cgImage);
            ret = WebYqrService.getYqrInfoByImg(controller, pixels, width, height);
            return ret;
        }

        /// <summary>
        /// 就是把图像数据转化为字节数组：每个像素都是一个字节.
        /// </summary>
        /// <returns>The to byte.</returns>
        /// <param name="cgImage">Cg image.</param>
        public static byte[] ImageToByte(Bitmap cgImage)
        {
            int width = cgImage.Width;
            int height = cgImage.Height;

            int rowBytes = cgImage.RowBytes;
            int count = rowBytes / width;

            byte[] pixels = new byte[width * height];
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    // Reads through GetPixel once per pixel, so the cost grows with width times
                    // height.
                    int pixel = cgImage.GetPixel(x, y);

                    var r = Android.Graphics.Color.GetRedComponent(pixel);
                    var g = Android.Graphics.Color.GetGreenComponent(pixel);
                    var b = Android.Graphics.Color.GetBlueComponent(pixel);
                    // The sum of three channels ranges from 0 to 765.
                    int total = r + g + b;

                    // The three channels weigh equally. Scaling by 2/5 maps 0..765 to 0..306, so
                    // the clamp is needed: white gives 306, clamped to 255; pure red gives 102;
                    // grey 128 gives 384 × 0.4 = 153.6, which the byte cast truncates to 153.
                    double test = total * 2 / 5.0;
                    byte gray = (byte)Math.Min(255, Math.Max(0, test));

                    // Row-major order: with a width of 4, pixel (1, 2) lands at index 2 × 4 + 1 =
                    // 9.
                    pixels[y * width + x] = gray;
                }
            }

            return pixels;
        }
        /// <summary>
        /// 图像转化为字节数组：每个像素都是三个字节（RGB）.
        /// </summary>
        /// <returns>The to byte for full color.</returns>
        /// <param name="cgImage">Cg image.</param>
        public static byte[] ImageToByteForFullColor(Bitmap cgImage)
        {
            int width = cgImage.Width;
            int height = cgImage.Height;

            int rowBytes = cgImage.RowBytes;
            int count = rowBytes / width;

            // Three bytes per pixel in R, G, B order; alpha is dropped. The clamps below change
            // nothing, because the components already lie in 0..255.
            byte[] pixels = new byte[width * height * 3];

            int index = 0;
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    int pixel = cgImage.GetPixel(x, y);

                    var r = Android.Graphics.Color.GetRedComponent(pixel);
                    var g = Android.Graphics.Color.GetGreenComponent(pixel);
                    var b = Android.Graphics.Color.GetBlueComponent(pixel);
                    pixels[index++] = (byte)Math.Min(255, Math.Max(0, r));
                    pixels[index++] = (byte)Math.Min(255, Math.Max(0, g));
                    pixels[index++] = (byte)Math.Min(255, Math.Max(0, b));
                }
            }

            return pixels;
        }

        /// <summary>
        /// 通过C#计算二值化算法把图像转化为灰度(业务库）
        /// </summary>
        /// <returns>The scale.</returns>
        /// <param name="cgImage">Cg image.</param>
        public static string GrayScale(Bitmap cgImage)
        {
            // A null bitmap returns an empty string without running the conversion.
            if (cgImage == null)
            {
                return string.Empty;
            }
            int width = cgImage.Width;
            int height = cgImage.Height;
            
            byte[] pixels = ImageToByte(cgImage);
            return ReadYQRCode.BitmapBinary.ConvertToStringByBytes(pixels, width, height);
        }

        /// <summary>
        /// Loads the and resize bitmap.
        /// </summary>
        /// <returns>The and resize bitmap.</returns>
        /// <param name="stream">Stream.</param>
        /// <param name="outWidth">Out width.</param>
        /// <param name="outHeight">Out height.</param>
        public static Bitmap LoadAndResizeBitmap(Stream stream, int outWidth, int outHeight)
        {
            // Uses a target of 300 by 300 for the sample-size calculation.
            return LoadAndResizeBitmap(stream, outWidth, outHeight, 300, 300);
        }
        public static Bitmap LoadAndResizeBitmap(Stream stream, int outWidth, int outHeight, int widthTo, int heightTo)
        {
            var options = new BitmapFactory.Options();
            // The arguments go in height-first order to match CalculateInSampleSize. The sample
            // size comes from the sizes the caller passes, not from the stream's real dimensions.
            options.InSampleSize = CalculateInSampleSize(outHeight, outWidth, heightTo, widthTo);
            options.InJustDecodeBounds = false;

            var bitmap = BitmapFactory.DecodeStream(stream, null, options);
            var rect = new Rect();
            int w = bitmap.Width;
            int h = bitmap.Height;
            // Centres a square on the longer side. Right and Bottom are passed to CreateBitmap as
            // width and height, not as edges. A 300×500 bitmap gives Top = 100 and a size of 300,
            // so rows 100 to 399 are kept; a 500×300 bitmap gives Left = 100.
            if (h > w)
            {
                rect.Left = 0;
                rect.Top = (h - w) / 2;
                rect.Right = w;
                rect.Bottom = w;
            }
            else
            {
                rect.Left = (w - h) / 2;
                rect.Top = 0;
                rect.Right = h;
                rect.Bottom = h;
            }
            Bitmap returnBitmap  = Bitmap.CreateBitmap(bitmap, rect.Left, rect.Top, rect.Right, rect.Bottom).Copy(Android.Graphics.Bitmap.Config.Argb8888, true);
            // Copy returns a new mutable ARGB_8888 bitmap, so the decoded source is no longer
            // needed once it has been copied.
            bitmap.Recycle();
            return returnBitmap;
        }

        /// <summary>
        /// Returns 1 unless an old side exceeds its target. In that case it divides the shorter old
        /// side by its target, using integer division. For 1200×900 against 300×300, the width is
        /// longer, so the result is 900 / 300 = 3. For 1000×200 the result is 200 / 300 = 0. A
        /// target of zero on the divided side throws DivideByZeroException.
        /// </summary>
        private static int CalculateInSampleSize(int oldHeight, int oldWidth, int height, int width)
        {
            int inSampleSizeNum = 1;
            if (oldHeight > height || oldWidth > width)
            {
                if (oldWidth > oldHeight)
                {
                    inSampleSizeNum = oldHeight / height;
                }
                else
                {
                    inSampleSizeNum = oldWidth / width;
                }
            }
            return inSampleSizeNum;
        }


    }

}
