/*
 * Builds a code with CreateYQRCode from a three-digit string, an ISBN and two numbers, and draws
 * it with Draw as a grey image. Each test checks that BitmapBinary reads back the same digits: the
 * string, the ISBN-13 and each number padded to three digits, e.g. "156" + "9784062748681" + "001"
 * + "002".
 */
using ReadYQRCode;
using Xunit;

namespace LorlaLix.Tests
{
    /// <summary>
    /// 004 ReadYQRCode: 作った国碼二維碼を灰度画素で描き、BitmapBinary で読み戻す
    /// </summary>
    public class ReadYQRCodeTests
    {
        /// <summary>cell 画素幅の白い余白つき灰度画像 (0 黒, 255 白) に描く</summary>
        public static byte[] Draw(byte[,] code, int cell, int margin, out int width, out int height)
        {
            // Each module becomes a cell × cell square, with a margin on every side: a 25 × 25
            // code with cell 8 and margin 40 gives 25·8 + 80 = 280 pixels each way.
            width = code.GetLength(1) * cell + margin * 2;
            height = code.GetLength(0) * cell + margin * 2;
            var pixels = new byte[width * height];
            // Everything starts white, so the margin and any cell stay 255 unless the code sets
            // them.
            for (int i = 0; i < pixels.Length; i++) pixels[i] = 255;
            // Pixel rows are stored one after another, and the code's byte is copied as it is, so
            // the code's values are the grey levels.
            for (int r = 0; r < code.GetLength(0); r++)
                for (int c = 0; c < code.GetLength(1); c++)
                    for (int y = 0; y < cell; y++)
                        for (int x = 0; x < cell; x++)
                            pixels[(margin + r * cell + y) * width + margin + c * cell + x] = code[r, c];
            return pixels;
        }

        [Fact]
        public void CreatedCodeIsReadBackAsTheTwentyTwoDigits()
        {
            byte[,] code = CreateYQRCode.CreateYQRCodeByInf("156", "9784062748681", 1, 2);
            byte[] pixels = Draw(code, 8, 40, out int width, out int height);

            Assert.Equal("1569784062748681001002", BitmapBinary.ConvertToStringByBytes(pixels, width, height));
        }

        [Fact]
        public void CodeAtTheRightOfAWideImageIsRead()
        {
            byte[] code = Draw(CreateYQRCode.CreateYQRCodeByInf("156", "9784062748681", 1, 2), 8, 40, out int width, out int height);
            // The new image is three times as wide, and each drawn row is copied into the right
            // third, at offset width·2 within its wide row.
            var wide = new byte[width * 3 * height];
            for (int i = 0; i < wide.Length; i++) wide[i] = 255;
            for (int y = 0; y < height; y++)
                System.Array.Copy(code, y * width, wide, y * width * 3 + width * 2, width);

            Assert.Equal("1569784062748681001002", BitmapBinary.ConvertToStringByBytes(wide, width * 3, height));
        }

        [Fact]
        public void IsbnWithWrongCheckDigitGivesNullAndATenDigitIsbnIsReadAsItsIsbn13()
        {
            // By the ISBN-13 weights 1 and 3, the check digit of 978406274868 is 1, so ending in 2
            // fails. 0141036141 has ISBN-10 weighted sum 99, a multiple of 11, so ending in 4
            // fails.
            Assert.Null(CreateYQRCode.CreateYQRCodeByInf("156", "9784062748682", 1, 2));
            Assert.Null(CreateYQRCode.CreateYQRCodeByInf("156", "0141036144", 1, 2));

            byte[] pixels = Draw(CreateYQRCode.CreateYQRCodeByInf("156", "0141036141", 1, 2), 8, 40, out int width, out int height);
            // A valid ten-digit ISBN is read back as its ISBN-13: prefix 978 and a new check
            // digit, 4 here.
            Assert.Equal("1569780141036144001002", BitmapBinary.ConvertToStringByBytes(pixels, width, height));
        }

        [Fact]
        public void BlankImageGivesEmptyString()
        {
            var pixels = new byte[200 * 200];
            for (int i = 0; i < pixels.Length; i++) pixels[i] = 255;

            // An all-white image holds no code and gives "" rather than null.
            Assert.Equal("", BitmapBinary.ConvertToStringByBytes(pixels, 200, 200));
        }
    }
}
