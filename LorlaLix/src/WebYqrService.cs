/*
 * Sends a grayscale image to the remote two-dimensional-code service and returns the decoded code.
 * The raw reply passes through BaseService.GetDataInfo, and the JSON it yields is read as a single
 * JSON string, e.g. the JSON text "A1" with its quotes becomes A1. Any exception shows the network
 * error message. Like an empty reply, an exception makes the method return an empty string.
 */
using System.IO;
using System.Runtime.Serialization.Json;
using System.Text;

namespace LorlaLix
{
    /// <summary>
    /// 二次元コードのService
    /// </summary>
    public static class WebYqrService
    {
        /// <summary>
        /// 画像より二次元コードを取得
        /// </summary>
        /// <param name="pixels">グレー画像（1画素1バイト）</param>
        /// <param name="width">幅</param>
        /// <param name="height">高さ</param>
        /// <returns>二次元コード</returns>
        public static string getYqrInfoByImg(BaseController controller, byte[] pixels, int width, int height)
        {
            string yqrCode = string.Empty;
            try
            {
                using (var server = new serverYqrService.DSBYqrServiceImplService())
                {
                    // The pixel buffer is sent with its width and height, one byte per pixel, so
                    // its length is expected to equal width times height.
                    string retStr = server.getYqrByImg(BaseService.SetCtx(), pixels, width, height);
                    server.Dispose();
                    //JSONから必要なデータを取り出す
                    string jsonStr = BaseService.GetDataInfo(controller, retStr);
                    if (!string.IsNullOrEmpty(jsonStr))
                    {
                        using (MemoryStream mStream = new MemoryStream(Encoding.UTF8.GetBytes(jsonStr)))
                        {
                            DataContractJsonSerializer js = new DataContractJsonSerializer(typeof(string));
                            yqrCode = (string)js.ReadObject(mStream);
                        }
                    }
                }
            }
            catch
            {
                BaseService.ShowNetErrorMsgBox(controller);
            }
            return yqrCode;
        }
    }
}
