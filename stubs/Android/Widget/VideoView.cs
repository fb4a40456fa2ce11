// Stand-in for the Android platform (Mono.Android): Android.Widget VideoView and MediaController. Nothing is shown:
// Start records "video <source>"; the video completes when the host ends the media (AndroidHost.MediaEnded).
// The MediaController sits on its anchor (the VideoView's parent) with a play/pause button and a progress bar,
// shown while the video plays as on a device, hidden when it completes.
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
        /// <summary>
        /// The host's duration is given as soon as a source is set. Android returns -1 until the
        /// video is prepared.
        /// </summary>
        public int Duration => source == null ? -1 : AndroidHost.MediaDurationMs;
        /// <summary>
        /// The position never advances while playing. It changes only through SeekTo, StopPlayback,
        /// a new source or the end of the media.
        /// </summary>
        public int CurrentPosition => position;

        public void SetVideoURI(Android.Net.Uri uri) => SetSource(uri?.ToString());
        public void SetVideoPath(string path) => SetSource(path);
        public void SetMediaController(MediaController controller)
        {
            this.controller?.Hide();
            this.controller = controller;
            controller?.SetMediaPlayer(this);
            controller?.SetAnchorView(Parent as View ?? this);
        }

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
            controller?.Show();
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
            controller?.Hide();
            Completion?.Invoke(this, EventArgs.Empty);
        }
    }

    public class MediaController : FrameLayout
    {
        readonly ImageButton pause;
        readonly SeekBar progress;
        IMediaPlayerControl player;

        public MediaController(Context context) : base(context)
        {
            pause = new ImageButton(context);
            pause.Click += (s, e) => { if (player == null) return; if (player.IsPlaying) player.Pause(); else player.Start(); Show(); };
            progress = new SeekBar(context) { Max = 1000 };
            progress.ProgressChanged += (s, e) => { if (e.FromUser && player != null) player.SeekTo((int)((long)player.Duration * e.Progress / 1000)); };
            AddView(pause);
            AddView(progress);
            Visibility = ViewStates.Gone;
        }

        public void SetMediaPlayer(IMediaPlayerControl player) => this.player = player;

        public void SetAnchorView(View view)
        {
            (Parent as ViewGroup)?.RemoveView(this);
            (view as ViewGroup)?.AddView(this);
        }

        /// <summary>
        /// The controller stays visible until Hide. Android's Show() hides it again after three
        /// seconds.
        /// </summary>
        public void Show()
        {
            int duration = player?.Duration ?? 0;
            progress.Progress = duration > 0 ? (int)((long)player.CurrentPosition * 1000 / duration) : 0;
            Visibility = ViewStates.Visible;
        }

        public void Hide() => Visibility = ViewStates.Gone;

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
