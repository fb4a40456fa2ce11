/*
 * Builds the black and white cell matrix that BitmapBinary reads. It validates the book number,
 * assembles a digit string ending in a check digit, and writes each digit as four cells of a 4×4
 * block. Finder blocks go at fixed block positions. Blocks are laid out five per row in a 20×20
 * byte array, where 0 is black and 255 white. The method returns null when the book number fails
 * its check.
 */
using System;

namespace ReadYQRCode
{
    /**
     * 國碼二維碼圖片產生器
     */
    public class CreateYQRCode
    {
        #region "public static byte[,] CreateYQRCodeByInf(string countryCode, string bookCode, int sectionCode, int snCode)"
        /// <summary>
        /// 根據國碼生成儲存所有像素資料的byte[,]  
        /// </summary>
        /// <param name="countryCode">國別碼</param>
        /// <param name="bookCode">去掉校驗位的條碼數據</param>
        /// <param name="sectionCode">自訂碼：SECTION</param>
        /// <param name="snCode">自訂碼：SN</param>
        /// <returns>國碼二維碼資料</returns>
        public static byte[,] CreateYQRCodeByInf(string countryCode, string bookCode, int sectionCode, int snCode)
        {
            //1創建位元矩陣的byte數組  
            byte[,] bytes = new byte[CommonConst.YQR_HEIGHT + 1, CommonConst.YQR_WIDTH + 1];

            //2檢驗信息  
            if (!CommonUtil.CheckBookCode(bookCode))
            {
                // Returns null rather than a partial matrix when CheckBookCode rejects the book
                // number.
                return null;
            }
            //合成信息字符串（ISBN-10 前加 978，轉為 ISBN-13 去掉校驗位的12位）
            string infs = countryCode + (bookCode.Length == CommonConst.ISBN_LEN_10 ? "978" + bookCode.Substring(0, 9) : bookCode.Substring(0, bookCode.Length - 1))
                + sectionCode.ToString().PadLeft(3, '0')
                + snCode.ToString().PadLeft(3, '0');

            // Appends the overall check digit that CheckYQRCode verifies on reading. With a
            // three-digit country code the string is 22 digits long, which together with the three
            // finder blocks fills all 25 blocks.
            infs += CommonUtil.GetDigitNum(infs).ToString();


            //目前填充的格位（第0、4、20格為定位點）
            int newIndex = 0;

            //3把數據放進byte數組裡  
            for (int i = 0; i < infs.Length; i++)
            {
                //每個定位器都填充固定數據  
                if (newIndex == 0 || newIndex == 4 || newIndex == 20)
                {
                    //第一行  
                    //左上角位定位點，row和col都空出4位  
                    bytes[newIndex / 5 * 4, newIndex % 5 * 4] = 0;
                    // A finder is a 3×3 black ring with a white center at (1,1), bordered by a
                    // white fourth row and column. All four sampled corners are black, so the
                    // reader gets 1111 = 15 and drops it. Block n sits at row n / 5 × 4 and column
                    // n % 5 × 4, e.g. n = 20 at (16, 0).
                    bytes[newIndex / 5 * 4, newIndex % 5 * 4 + 1] = 0;
                    bytes[newIndex / 5 * 4, newIndex % 5 * 4 + 2] = 0;
                    bytes[newIndex / 5 * 4, newIndex % 5 * 4 + 3] = 255;
                    //第二行  
                    bytes[newIndex / 5 * 4 + 1, newIndex % 5 * 4] = 0;
                    bytes[newIndex / 5 * 4 + 1, newIndex % 5 * 4 + 1] = 255;
                    bytes[newIndex / 5 * 4 + 1, newIndex % 5 * 4 + 2] = 0;
                    bytes[newIndex / 5 * 4 + 1, newIndex % 5 * 4 + 3] = 255;
                    //第三行  
                    bytes[newIndex / 5 * 4 + 2, newIndex % 5 * 4] = 0;
                    bytes[newIndex / 5 * 4 + 2, newIndex % 5 * 4 + 1] = 0;
                    bytes[newIndex / 5 * 4 + 2, newIndex % 5 * 4 + 2] = 0;
                    bytes[newIndex / 5 * 4 + 2, newIndex % 5 * 4 + 3] = 255;
                    //第四行  
                    bytes[newIndex / 5 * 4 + 3, newIndex % 5 * 4] = 255;
                    bytes[newIndex / 5 * 4 + 3, newIndex % 5 * 4 + 1] = 255;
                    bytes[newIndex / 5 * 4 + 3, newIndex % 5 * 4 + 2] = 255;
                    bytes[newIndex / 5 * 4 + 3, newIndex % 5 * 4 + 3] = 255;
                    // The finder takes this block, so the current digit moves to the next one;
                    // blocks 0, 4 and 20 are never adjacent, so one check per digit is enough.
                    newIndex += 1;
                }

                string binaryString = infs.Substring(i, 1);
                // Converts the digit to four bits, most significant first, e.g. 6 becomes 0110.
                // Bits go to cells (0,0), (0,2), (2,0) and (2,2) of the block, with '1' as black;
                // every other cell is white. So 6 blacks only (0,2) and (2,0).
                binaryString = Convert.ToString(int.Parse(binaryString), 2).PadLeft(4, '0');
                //第1行  
                bytes[newIndex / 5 * 4, newIndex % 5 * 4] = (byte)(binaryString[0] == '0' ? 255 : 0);
                bytes[newIndex / 5 * 4, newIndex % 5 * 4 + 1] = 255;
                bytes[newIndex / 5 * 4, newIndex % 5 * 4 + 2] = (byte)(binaryString[1] == '0' ? 255 : 0);
                bytes[newIndex / 5 * 4, newIndex % 5 * 4 + 3] = 255;

                //第2行  
                bytes[newIndex / 5 * 4 + 1, newIndex % 5 * 4] = 255;
                bytes[newIndex / 5 * 4 + 1, newIndex % 5 * 4 + 1] = 255;
                bytes[newIndex / 5 * 4 + 1, newIndex % 5 * 4 + 2] = 255;
                bytes[newIndex / 5 * 4 + 1, newIndex % 5 * 4 + 3] = 255;

                //第3行  
                bytes[newIndex / 5 * 4 + 2, newIndex % 5 * 4] = (byte)(binaryString[2] == '0' ? 255 : 0);
                bytes[newIndex / 5 * 4 + 2, newIndex % 5 * 4 + 1] = 255;
                bytes[newIndex / 5 * 4 + 2, newIndex % 5 * 4 + 2] = (byte)(binaryString[3] == '0' ? 255 : 0);
                bytes[newIndex / 5 * 4 + 2, newIndex % 5 * 4 + 3] = 255;

                //第4行  
                bytes[newIndex / 5 * 4 + 3, newIndex % 5 * 4] = 255;
                bytes[newIndex / 5 * 4 + 3, newIndex % 5 * 4 + 1] = 255;
                bytes[newIndex / 5 * 4 + 3, newIndex % 5 * 4 + 2] = 255;
                bytes[newIndex / 5 * 4 + 3, newIndex % 5 * 4 + 3] = 255;

                // Blocks past the end of the digit string are never written and keep the byte
                // default 0, which reads as black.
                newIndex += 1;
            }
            //返回位元矩陣二維碼資料
            return bytes;
        }
        #endregion

    }
}
