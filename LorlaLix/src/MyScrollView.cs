/*
 * Wraps an Android ScrollView so it can be placed by frame inside a MyView and filled with child
 * views. Children go into one of two inner containers created on first use: AddSubview places them
 * absolutely in an inner MyView sized to the scroll view, and AddLinearSubview stacks them in a
 * vertical LinearLayout. Android's ScrollView accepts a single direct child, so one instance
 * should use only one of the two. SetFrame both sizes the view and attaches it to the MyView given
 * to the constructor. Background and border changes are passed on to the inner MyView.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using Android.Views.InputMethods;
using CommonTool;

namespace LorlaLix
{
	public class MyScrollView : ScrollView
	{
		public MyView ForAddViews { get; set; }
        private LinearLayout ForAddLinearViews { get; set; }

        private BaseController Controller { get; set; }

		private MyView ForParentView { get; set; }
        public object objData;

        public MyScrollView(BaseController context, MyView view) : base(context)
        {
            Controller = context;
            SetBackgroundColor(Color.White);
            ForParentView = view;
            // Starts with match-parent params so SetFrame and AddSubview always have a
            // LayoutParameters object to read and resize.
            this.LayoutParameters = new FrameLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
        }

        public void SetFrame(float left, float top, float width, float height)
        {
            // A left or top of zero or less leaves Left and Top unchanged, though SetX and SetY
            // below still apply the value.
            if (left > 0)
                this.Left = (int)left;

            if (top > 0)
                this.Top = (int)top;

            // Keeps the inner MyView the same size as the scroll view; it exists only if
            // AddSubview ran first.
            if (ForAddViews != null)
            {
                ForAddViews.LayoutParameters.Width = (int)width;
                ForAddViews.LayoutParameters.Height = (int)height;
            }
            this.SetX(left);
            this.SetY(top);
            this.LayoutParameters.Width = (int)width;
            this.LayoutParameters.Height = (int)height;
            // Attaching happens here, so each call hands this view to ForParentView.AddSubview,
            // which first detaches it from a previous MyView, RelativeLayout or MyScrollView
            // parent.
            ForParentView.AddSubview(this);
        }

        public void AddSubview(Android.Views.View child)
        {
            if (this.ForAddViews == null)
            {
                // The inner view copies the scroll view's current layout width and height, so
                // calling SetFrame before the first AddSubview gives it real sizes rather than the
                // match-parent marker.
                ForAddViews = new MyView(Controller);
                ForAddViews.SetFrame(0, 0, this.LayoutParameters.Width, this.LayoutParameters.Height);
                // Transparent so the scroll view's own background shows through.
                ForAddViews.ClearBackgroundColor ();
                this.AddView(ForAddViews);
            }

            if (ForAddViews != null)
            {
                ForAddViews.AddSubview(child);
            }
        }

        public void AddLinearSubview(Android.Views.View child)
        {
            if (this.ForAddLinearViews == null)
            {
                ForAddLinearViews = new LinearLayout(Controller);
                ForAddLinearViews.Orientation = Orientation.Vertical;
                ForAddLinearViews.SetBackgroundColor(Color.Argb(0, 0, 0, 0));
                this.AddView(ForAddLinearViews);
            }

            if (ForAddLinearViews != null)
            {
                ForAddLinearViews.AddView(child);
            }

        }

		/// <summary>
		/// Empties the inner containers but leaves them attached, so later Add calls reuse them.
		/// </summary>
		public void RemoveAllViews()
		{
            if (ForAddViews != null)
                ForAddViews.RemoveAllViews();

            if (ForAddLinearViews != null)
                ForAddLinearViews.RemoveAllViews();
		}

		public void ClearBackgroundColor()
		{
			// An opaque white ColorDrawable with its alpha then set to 0 gives a transparent
			// background that is still a ColorDrawable for SetBorderInfo to read.
			this.SetBackgroundColor(Android.Graphics.Color.White);
			Android.Graphics.Drawables.Drawable mDrawable = Background;
			mDrawable.SetAlpha(0);
			Background = mDrawable;
			if (this.ForAddViews != null)
			{
				this.ForAddViews.ClearBackgroundColor();
			}
		}

		public void SetBorderInfo(float width, Android.Graphics.Color color, float cornerRadius = 0)
		{
			GradientDrawable gdrawable = new GradientDrawable();
			gdrawable.SetShape(Android.Graphics.Drawables.ShapeType.Rectangle);
			gdrawable.SetCornerRadius(cornerRadius);
			gdrawable.SetStroke((int)width, color);

			// Keeps the current fill color when the background is a plain color; otherwise the new
			// drawable has no fill.
			if (this.Background is ColorDrawable)
			{
				var bgcolor = ((this.Background) as ColorDrawable).Color;
				gdrawable.SetColor((int)bgcolor);
			}

			this.Background = gdrawable;
			this.Elevation = 0f;

            if (this.ForAddViews != null)
                this.ForAddViews.SetBorderInfo(width, color, cornerRadius);
		}

        public int GetRectHeight()
        {
            return this.LayoutParameters.Height;
        }

        public float GetRectPosition()
        {
            // Bottom edge as layout height plus Y, e.g. height 300 at Y 120 gives 420.
            return (this.LayoutParameters.Height + this.GetY());
        }

        public void MoveTo(int x, int y)
        {
            // Animates the scroll rather than jumping to the offset.
            SmoothScrollTo(x, y);
        }
    }
}
