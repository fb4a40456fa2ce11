// Stand-in for the Android platform (Mono.Android): Android.Media. MediaPlayer plays nothing: Start records
// "play <source>", the position runs with the clock, and playback ends when the host says so (AndroidHost.MediaEnd).
using System;
using System.Diagnostics;
using Android.App;

namespace Android.Media
{
    public enum Stream { Music = 3 }

    public class MediaPlayer : Java.Lang.Object
    {
        string source;
        bool prepared;
        long position;                       // 一時停止までの再生位置 (ms)
        readonly Stopwatch clock = new Stopwatch();

        public MediaPlayer() { lock (AndroidHost.players) AndroidHost.players.Add(this); }

        public event EventHandler Prepared;
        public event EventHandler Completion;

        public bool IsPlaying => clock.IsRunning;
        /// <summary>
        /// Every source reports the same host-given length here rather than its own.
        /// </summary>
        public int Duration => prepared ? AndroidHost.MediaDurationMs : 0;
        public int CurrentPosition => (int)Math.Min(position + clock.ElapsedMilliseconds, Duration);

        /// <summary>
        /// The stream type is dropped here, while Android routes the sound to that stream and its
        /// volume.
        /// </summary>
        public void SetAudioStreamType(Stream streamtype) { }

        public void SetDataSource(string path)
        {
            if (source != null) throw new InvalidOperationException("MediaPlayer: data source already set");
            source = path;
        }

        public void Prepare()
        {
            if (source == null) throw new InvalidOperationException("MediaPlayer: no data source");
            prepared = true;
            AndroidHost.Post(() => Prepared?.Invoke(this, EventArgs.Empty));
        }

        public void Start()
        {
            if (!prepared) throw new InvalidOperationException("MediaPlayer: not prepared");
            if (IsPlaying) return;
            AndroidHost.Record("play " + source);
            clock.Restart();
        }

        public void Pause()
        {
            position = CurrentPosition;
            clock.Reset();
        }

        public void Stop()
        {
            Pause();
            prepared = false;
        }

        public void SeekTo(int msec) { position = Math.Max(0, msec); if (IsPlaying) clock.Restart(); }

        public void Release()
        {
            Stop();
            lock (AndroidHost.players) AndroidHost.players.Remove(this);
        }

        // ホストが再生終了を告げた
        internal void Complete()
        {
            position = Duration;
            clock.Reset();
            Completion?.Invoke(this, EventArgs.Empty);
        }
    }
}
