/*
 * Builds a code from four command-line values with CreateYQRCode, draws it into a PNG with each
 * cell enlarged and a white border, then reloads that PNG, turns it into grayscale bytes and
 * decodes them with BitmapBinary. The exit code is 0 when text is read back, 1 when creation or
 * reading fails, and 2 on too few arguments.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using ReadYQRCode;

namespace Example
{
    /// <summary>
    /// 国碼二維碼の例: 作って PNG に書き、PNG の画素を読み戻して BitmapBinary で読む
    /// mono Example.exe COUNTRY ISBN13 SECTION SERIAL [OUT.png]
    /// </summary>
    class Program
    {
        static int Main(string[] args)
        {
            if (args.Length < 4)
            {
                Console.WriteLine("usage: mono Example.exe COUNTRY ISBN13 SECTION SERIAL [OUT.png]");
                return 2;
            }
            string file = args.Length > 4 ? args[4] : "yqrcode.png";

            byte[,] code = CreateYQRCode.CreateYQRCodeByInf(args[0], args[1], int.Parse(args[2]), int.Parse(args[3]));
            if (code == null)
            {
                Console.WriteLine("cannot create: the ISBN " + args[1] + " has a wrong check digit");
                return 1;
            }

            // 1 格 8 画素、白い余白 40 画素で PNG に書く
            const int cell = 8, margin = 40;
            // A 21-cell code gives 21 * 8 + 40 * 2 = 248 pixels per side.
            int size = code.GetLength(0) * cell + margin * 2;
            using (var png = new Bitmap(size, size))
            {
                for (int y = 0; y < size; y++)
                    for (int x = 0; x < size; x++)
                    {
                        // C# division truncates toward zero, so y = 35 gives (35 - 40) / 8 = 0.
                        // That is why the inside test must also check y >= margin and x >= margin.
                        int r = (y - margin) / cell, c = (x - margin) / cell;
                        bool inside = y >= margin && x >= margin && r < code.GetLength(0) && c < code.GetLength(1);
                        // Each code entry is used directly as the gray level. Pixels outside the
                        // code are white (255).
                        int v = inside ? code[r, c] : 255;
                        png.SetPixel(x, y, Color.FromArgb(v, v, v));
                    }
                png.Save(file, ImageFormat.Png);
            }
            Console.WriteLine("written " + file);

            // PNG を読み戻し、灰度画素にして読む
            using (var read = new Bitmap(file))
            {
                var gray = new byte[read.Width * read.Height];
                for (int y = 0; y < read.Height; y++)
                    for (int x = 0; x < read.Width; x++)
                    {
                        Color p = read.GetPixel(x, y);
                        // The weights sum to 1000, so the result stays within 0..255 and fits in a
                        // byte.
                        gray[y * read.Width + x] = (byte)((p.R * 299 + p.G * 587 + p.B * 114) / 1000);
                    }
                string text = BitmapBinary.ConvertToStringByBytes(gray, read.Width, read.Height);
                Console.WriteLine(string.IsNullOrEmpty(text) ? "no code found" : "read " + text);
                return string.IsNullOrEmpty(text) ? 1 : 0;
            }
        }
    }
}
