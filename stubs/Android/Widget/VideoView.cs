// Stand-in for the Android platform (Mono.Android): Android.Widget VideoView and MediaController. Nothing is shown:
// Start records "video <source>"; the video completes when the host ends the media (AndroidHost.MediaEnded).
using System;
using Android.App;
using Android.Content;
using Android.Views;

namespace Android.Widget
{
    public class VideoView : View, MediaController.IMediaPlayerControl
    {
        string source;
        int position;
        MediaController controller;

        public VideoView(Context context) : base(context) { }

        public event EventHandler Prepared;
        public event EventHandler Completion;

        public bool IsPlaying { get; private set; }
        public int Duration => source == null ? -1 : AndroidHost.MediaDurationMs;
        public int CurrentPosition => position;

        public void SetVideoURI(Android.Net.Uri uri) => SetSource(uri?.ToString());
        public void SetVideoPath(string path) => SetSource(path);
        public void SetMediaController(MediaController controller) => this.controller = controller;

        // 準備は UI スレッドの次の番で終わる
        void SetSource(string src)
        {
            StopPlayback();
            source = src;
            position = 0;
            if (src != null) AndroidHost.Post(() => { if (source == src) Prepared?.Invoke(this, EventArgs.Empty); });
        }

        public void Start()
        {
            if (source == null || IsPlaying) return;
            IsPlaying = true;
            AndroidHost.MediaEnded += Ended;
            AndroidHost.Record("video " + source);
        }

        public void Pause() => Stop();
        public void SeekTo(int msec) => position = Math.Max(0, Math.Min(msec, Duration));

        public void StopPlayback()
        {
            Stop();
            position = 0;
        }

        void Stop()
        {
            if (!IsPlaying) return;
            IsPlaying = false;
            AndroidHost.MediaEnded -= Ended;
        }

        void Ended()
        {
            Stop();
            position = Duration;
            Completion?.Invoke(this, EventArgs.Empty);
        }
    }

    public class MediaController : FrameLayout
    {
        public MediaController(Context context) : base(context) { }

        IMediaPlayerControl player;

        public void SetMediaPlayer(IMediaPlayerControl player) => this.player = player;

        public interface IMediaPlayerControl : Android.Runtime.IJavaObject
        {
            bool IsPlaying { get; }
            int Duration { get; }
            int CurrentPosition { get; }
            void Start();
            void Pause();
            void SeekTo(int pos);
        }
    }
}
