// Stand-in for the Android platform (Mono.Android): Android.Widget ProgressBar and SeekBar. A touch on a SeekBar
// moves its progress to the touched place (x over LayoutParameters.Width), as a user's drag would.
using System;
using Android.Content;
using Android.Views;

namespace Android.Widget
{
    public class ProgressBar : View
    {
        int progress, max = 100;

        public ProgressBar(Context context) : base(context) { }

        public bool Indeterminate { get; set; }

        public int Max
        {
            get => max;
            set { max = Math.Max(0, value); if (progress > max) SetProgress(max, false); }
        }

        public int Progress
        {
            get => progress;
            set => SetProgress(value, false);
        }

        internal void SetProgress(int value, bool fromUser)
        {
            value = Math.Max(0, Math.Min(max, value));
            if (value == progress) return;
            progress = value;
            OnProgressChanged(fromUser);
        }

        internal virtual void OnProgressChanged(bool fromUser) { }
    }

    public abstract class AbsSeekBar : ProgressBar
    {
        protected AbsSeekBar(Context context) : base(context) { Clickable = Focusable = true; }
    }

    public class SeekBar : AbsSeekBar
    {
        public SeekBar(Context context) : base(context) { }

        public event EventHandler<ProgressChangedEventArgs> ProgressChanged;

        internal override void OnProgressChanged(bool fromUser) =>
            ProgressChanged?.Invoke(this, new ProgressChangedEventArgs(this, Progress, fromUser));

        public override bool OnTouchEvent(MotionEvent e)
        {
            if (!Enabled) return false;
            // LayoutParameters.Width stands in for the measured width. MatchParent or WrapContent
            // therefore move nothing. For example, x 150 on width 300 with Max 100 gives progress
            // 50.
            int width = LayoutParameters?.Width ?? 0;
            if (width > 0 && (e.Action & MotionEventActions.Mask) != MotionEventActions.Cancel)
                SetProgress((int)Math.Round(e.GetX() / width * Max), true);
            return true;
        }

        public class ProgressChangedEventArgs : EventArgs
        {
            public ProgressChangedEventArgs(SeekBar seekBar, int progress, bool fromUser) { SeekBar = seekBar; Progress = progress; FromUser = fromUser; }
            public SeekBar SeekBar { get; }
            public int Progress { get; }
            public bool FromUser { get; }
        }
    }
}
