/*
 * Static string helpers: a file name taken from a URL, a page title chosen by a show flag, the
 * three comma-separated parts of a book-sale entry, and a two-way swap between newlines and "__".
 */
namespace CommonTool
{
    using System;

    // 公共方法
    public class CrossFunction
    {
        // 取得URL对应的文件名
        public static string GetFileNameByUrl(String url)
        {
            // Null or empty url gives an empty string; otherwise Path.GetFileName keeps what
            // follows the last '/', so ".../a/b.mp3" gives "b.mp3".
            String strResult = String.Empty;
            if (!string.IsNullOrEmpty(url))
            {
                strResult = System.IO.Path.GetFileName(url);
            }
            return strResult;
        }

        // 链接WEB的网页时候，是否支持网页TITLE可设置
        public static String GetTitleByWebPage(String isShowStatus, String title, String fixtitle)
        {
            // A title is returned only when isShowStatus equals IS_HAVE_YES: title if it is
            // non-empty, else fixtitle; any other status gives an empty string.
            String strResult = String.Empty;

            // 0 显示
            if (CommonConst.IS_HAVE_YES.Equals(isShowStatus))
            {
                if (String.IsNullOrEmpty(title))
                {
                    strResult = fixtitle;
                }
                else
                {
                    strResult = title;
                }
            }
            return strResult;
        }

        // 使用部分取得
        public static String GetBookSaleUrlName(String url)
        {
            String strResult = String.Empty;
            // Expects a non-null url that splits into exactly three parts, name,img,url:
            // "x,y.png,z" gives "x" here, "y.png" and "z" in the two methods below, while two or
            // four parts, such as a URL containing a comma, give an empty string.
            String[] arrayPart = url.Split(',');

            if (3 == arrayPart.Length){
                strResult = arrayPart[0];
            }

            return strResult;
        }

        public static String GetBookSaleUrlImg(String url)
        {
            String strResult = String.Empty;
            String[] arrayPart = url.Split(',');
            
            if (3 == arrayPart.Length){
                strResult = arrayPart[1];
            }
            
            return strResult;
        }

        public static String GetBookSaleUrl(String url)
        {
            String strResult = String.Empty;
            String[] arrayPart = url.Split(',');

            if (3 == arrayPart.Length){
                strResult = arrayPart[2];
            }

            return strResult;
        }

        // 换行符转换
        public static String ReplaceLineCode(String str)
        {
            // Any "__" already in the text also comes back as a newline from ReplaceToLineCode, so
            // the round trip changes such text.
            return str.Replace("\n", "__");
        }

        public static String ReplaceToLineCode(String str)
        {
            return str.Replace("__", "\n");
        }
    }
}
