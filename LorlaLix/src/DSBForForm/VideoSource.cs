using Xamarin.Forms;

namespace DSBForForm
{
    /// <summary>
    /// 動画の元
    /// </summary>
    public abstract class VideoSource : Element
    {
    }

    /// <summary>
    /// ネットの動画
    /// </summary>
    public class UriVideoSource : VideoSource
    {
    }

    /// <summary>
    /// 端末のファイル
    /// </summary>
    public class FileVideoSource : VideoSource
    {
        /// <summary>
        /// VideoPlayPage sets this only to a path whose file exists at that moment.
        /// </summary>
        public string File { get; set; }
    }

    /// <summary>
    /// アプリの動画リソース（raw）
    /// </summary>
    public class ResourceVideoSource : VideoSource
    {
        public string Path { get; set; }
    }
}
