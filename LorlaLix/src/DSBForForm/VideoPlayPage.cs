/*
 * A full-screen page whose only content is a VideoPlayer; assigning VideoURL chooses that player's
 * source.
 */
using System.IO;
using Xamarin.Forms;

namespace DSBForForm
{
    /// <summary>
    /// 動画を全画面で再生するページ
    /// </summary>
    public class VideoPlayPage : ContentPage
    {
        private readonly VideoPlayer player = new VideoPlayer();
        private string videoURL;

        public VideoPlayPage()
        {
            Content = player;
        }

        /// <summary>
        /// 再生する動画（URL、またはダウンロード済みのファイル）
        /// </summary>
        public string VideoURL
        {
            get
            {
                return videoURL;
            }
            set
            {
                videoURL = value;
                // An existing local path, such as a downloaded file, becomes a FileVideoSource
                // with that path. Null, empty or any non-file string gets a new UriVideoSource,
                // and the string itself is kept only in the backing field that the getter returns.
                if (!string.IsNullOrEmpty(value) && File.Exists(value))
                {
                    player.Source = new FileVideoSource { File = value };
                }
                else
                {
                    player.Source = new UriVideoSource();
                }
            }
        }
    }
}
