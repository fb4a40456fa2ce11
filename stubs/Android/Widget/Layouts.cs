// Stand-in for the Android platform (Mono.Android): Android.Widget layouts (AbsoluteLayout, RelativeLayout,
// LinearLayout, FrameLayout, ScrollView, HorizontalScrollView) and their LayoutParams. No layout pass runs.
using System;
using Android.Content;
using Android.Views;

namespace Android.Widget
{
    public enum Orientation { Horizontal = 0, Vertical = 1 }

    public enum LayoutRules
    {
        LeftOf = 0, RightOf = 1, Above = 2, Below = 3, AlignParentLeft = 9, AlignParentTop = 10, AlignParentRight = 11,
        AlignParentBottom = 12, CenterInParent = 13, CenterHorizontal = 14, CenterVertical = 15,
    }

    public class AbsoluteLayout : ViewGroup
    {
        public AbsoluteLayout(Context context) : base(context) { }

        public new class LayoutParams : ViewGroup.LayoutParams
        {
            public LayoutParams(int width, int height, int x, int y) : base(width, height) { X = x; Y = y; }
            public int X { get; set; }
            public int Y { get; set; }
        }
    }

    public class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context) : base(context) { }

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            readonly int[] rules = new int[22];
            public int[] GetRules() => rules;
            public void AddRule(LayoutRules verb) => rules[(int)verb] = -1;
            public void AddRule(LayoutRules verb, int subject) => rules[(int)verb] = subject;
        }
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context) { }

        public Orientation Orientation { get; set; } = Orientation.Horizontal;
    }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context) { }

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(int width, int height, GravityFlags gravity) : base(width, height) { Gravity = gravity; }
            public GravityFlags Gravity { get; set; } = (GravityFlags)(-1);
        }
    }

    public class ScrollView : FrameLayout
    {
        public ScrollView(Context context) : base(context) { }

        // 端末と同じく子は一つだけ
        public override void AddView(View child, int index, ViewGroup.LayoutParams @params)
        {
            // Android throws Java.Lang.IllegalStateException here.
            if (ChildCount > 0) throw new InvalidOperationException("ScrollView can host only one direct child");
            base.AddView(child, index, @params);
        }

        /// <summary>
        /// The scroll jumps at once with no animation. Unlike Android's ScrollView, x and y are not
        /// clamped to the child's size, so any value is kept, even a negative one.
        /// </summary>
        public void SmoothScrollTo(int x, int y) => ScrollTo(x, y);
    }

    public class HorizontalScrollView : FrameLayout
    {
        public HorizontalScrollView(Context context) : base(context) { }

        public override void AddView(View child, int index, ViewGroup.LayoutParams @params)
        {
            if (ChildCount > 0) throw new InvalidOperationException("HorizontalScrollView can host only one direct child");
            base.AddView(child, index, @params);
        }

        public void SmoothScrollTo(int x, int y) => ScrollTo(x, y);
    }
}
