// Stand-in for the Android platform (Mono.Android): Android.Views.Animations. Nothing moves on screen:
// a started animation ends on the next turn of the UI thread (one that repeats for ever never ends).
using System;
using Android.App;

namespace Android.Views.Animations
{
    public enum RepeatMode { Restart = 1, Reverse = 2 }

    public abstract class Animation : Java.Lang.Object
    {
        public const int Infinite = -1;

        public long Duration { get; set; }
        public bool FillAfter { get; set; }
        public int RepeatCount { get; set; }
        public RepeatMode RepeatMode { get; set; } = RepeatMode.Restart;

        public event EventHandler<AnimationEndEventArgs> AnimationEnd;

        internal void Run()
        {
            AndroidHost.Post(() =>
            {
                if (RepeatCount != Infinite) AnimationEnd?.Invoke(this, new AnimationEndEventArgs(this));
            });
        }

        public class AnimationEndEventArgs : EventArgs
        {
            public AnimationEndEventArgs(Animation animation) { Animation = animation; }
            public Animation Animation { get; }
        }
    }

    public class AlphaAnimation : Animation
    {
        public AlphaAnimation(float fromAlpha, float toAlpha) { }
    }

    public class TranslateAnimation : Animation
    {
        public TranslateAnimation(float fromXDelta, float toXDelta, float fromYDelta, float toYDelta) { }
    }
}
