namespace ReadYQRCode
{
    using System;

    internal class CommonUtil
    {
        public static bool CheckBookCode(string bookCode)
        {
            bool flag = false;
            if ((bookCode.Length != CommonConst.ISBN_LEN_10) && (bookCode.Length != CommonConst.ISBN_LEN_13))
            {
                return flag;
            }
            if (bookCode.Length == CommonConst.ISBN_LEN_10)
            {
                // ISBN-10 的校驗位：權重 10..2，mod 11（10 為 X）
                int sum = 0;
                for (int i = 0; i < 9; i++)
                {
                    sum += int.Parse(bookCode.Substring(i, 1)) * (10 - i);
                }
                int digit = (11 - (sum % 11)) % 11;
                return bookCode.Substring(9, 1).Equals(digit == 10 ? "X" : digit.ToString());
            }
            if (bookCode.Substring(bookCode.Length - 1, 1).Equals(GetDigitNum(bookCode.Substring(0, bookCode.Length - 1)).ToString()))
            {
                flag = true;
            }
            return flag;
        }

        public static bool CheckYQRCode(string yqrCode)
        {
            bool flag = false;
            if (yqrCode.Length != CommonConst.YQR_LEN_22)
            {
                return flag;
            }
            if (yqrCode.Substring(yqrCode.Length - 1, 1).Equals(GetDigitNum(yqrCode.Substring(0, yqrCode.Length - 1)).ToString()))
            {
                flag = true;
            }
            return flag;
        }

        public static int GetDigitNum(string dataInf)
        {
            bool flag = true;
            int num = 0;
            int num2 = 0;
            for (int i = dataInf.Length; i > 0; i--)
            {
                if ((i % 2) == 0)
                {
                    flag = false;
                }
                else
                {
                    flag = true;
                }
                if (flag)
                {
                    num += int.Parse(dataInf.Substring(i - 1, 1)) * CommonConst.WEIGHT_ODD;
                }
                else
                {
                    num += int.Parse(dataInf.Substring(i - 1, 1)) * CommonConst.WEIGHT_EVEN;
                }
            }
            if ((num % 10) == 0)
            {
                num2 = 0;
                return num2;
            }
            num2 = 10 - (num % 10);
            return num2;
        }

        public static string EditYQRCode(string yqrCode)
        {
            string str2 = yqrCode.Substring(3, 12);
            int digitNum = GetDigitNum(str2);
            return (yqrCode.Substring(0, 3) + str2 + digitNum.ToString() + yqrCode.Substring(15, 6));
        }
    }
}
