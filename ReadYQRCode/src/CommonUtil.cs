/*
 * Check-digit helpers shared by code generation and reading: validating an ISBN-10 or ISBN-13 book
 * number, validating a 22-digit code, and rebuilding a decoded code around its book number.
 */
namespace ReadYQRCode
{
    using System;

    internal class CommonUtil
    {
        public static bool CheckBookCode(string bookCode)
        {
            if ((bookCode.Length != CommonConst.ISBN_LEN_10) && (bookCode.Length != CommonConst.ISBN_LEN_13))
            {
                return false;
            }
            if (bookCode.Length == CommonConst.ISBN_LEN_10)
            {
                // ISBN-10 的校驗位：權重 10..2，mod 11（10 為 X）
                int sum = 0;
                for (int i = 0; i < 9; i++)
                {
                    sum += int.Parse(bookCode.Substring(i, 1)) * (10 - i);
                }
                // e.g. a weighted sum of 130 gives (11 − 9) % 11 = 2; a result of 10 is written as
                // X.
                int digit = (11 - (sum % 11)) % 11;
                return bookCode.Substring(9, 1).Equals(digit == 10 ? "X" : digit.ToString());
            }
            return bookCode.Substring(bookCode.Length - 1, 1).Equals(GetDigitNum(bookCode.Substring(0, bookCode.Length - 1)).ToString());
        }

        public static bool CheckYQRCode(string yqrCode)
        {
            if (yqrCode.Length != CommonConst.YQR_LEN_22)
            {
                return false;
            }
            return yqrCode.Substring(yqrCode.Length - 1, 1).Equals(GetDigitNum(yqrCode.Substring(0, yqrCode.Length - 1)).ToString());
        }

        public static int GetDigitNum(string dataInf)
        {
            int sum = 0;
            // Weights count from the left, odd positions ×1 and even ×3, then (10 − sum % 10) %
            // 10; e.g. 978030640615 sums to 93 and gives 7.
            for (int i = dataInf.Length; i > 0; i--)
            {
                if ((i % 2) != 0)
                {
                    sum += int.Parse(dataInf.Substring(i - 1, 1)) * CommonConst.WEIGHT_ODD;
                }
                else
                {
                    sum += int.Parse(dataInf.Substring(i - 1, 1)) * CommonConst.WEIGHT_EVEN;
                }
            }
            if ((sum % 10) == 0)
            {
                return 0;
            }
            return 10 - (sum % 10);
        }

        public static string EditYQRCode(string yqrCode)
        {
            // Digits 3 to 14 are the 12-digit book number. The result is prefix + book number +
            // its own check digit + the six digits after it, dropping the code's final check
            // digit, so it stays 22 long.
            string isbn = yqrCode.Substring(3, 12);
            int digitNum = GetDigitNum(isbn);
            return (yqrCode.Substring(0, 3) + isbn + digitNum.ToString() + yqrCode.Substring(15, 6));
        }
    }
}
