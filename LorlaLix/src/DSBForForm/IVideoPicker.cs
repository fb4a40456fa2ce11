using System.Threading.Tasks;

namespace DSBForForm
{
    /// <summary>
    /// 端末の動画を選ぶ（選んだ動画のURI、やめた時は null）
    /// </summary>
    public interface IVideoPicker
    {
        /// <summary>
        /// Awaited by callers; a null result means no video was chosen.
        /// </summary>
        Task<string> GetVideoFileAsync();
    }
}
