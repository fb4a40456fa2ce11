/*
 * Wraps a HorizontalScrollView around one MyView container that receives every added child, so
 * callers place children inside the scrolled area. The constructor builds that container and
 * attaches it as the scroll view's single child. SetFrame then gives both the same width and
 * height and hands the scroll view to the parent view given at construction, so the view reaches
 * that parent only through SetFrame.
 */
using Android.Widget;
using Android.Views;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Graphics;

namespace LorlaLix
{
    public class MyHScrollView : HorizontalScrollView
    {
        private BaseController Controller { get; set; }

        private MyView ForParentView { get; set; }

        public MyView ForAddViews { get; set; }

        public object objData;

        /// <summary>
        /// Makes the view transparent and fills the parent. The container starts at 0,0 and copies
        /// its width and height from this view's fresh layout parameters, which are the MatchParent
        /// constant at this point.
        /// </summary>
        public MyHScrollView(BaseController context, MyView view) : base(context)
        {
            this.Controller = context;
            this.ForParentView = view;
            this.SetBackgroundColor(Color.White);
            this.ClearBackgroundColor();
            this.LayoutParameters = new FrameLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
            if (this.ForAddViews == null)
            {
                this.ForAddViews = new MyView(Controller);
                this.ForAddViews.LayoutParameters = new Android.Widget.AbsoluteLayout.LayoutParams(this.LayoutParameters.Width, this.LayoutParameters.Height, 0, 0);
                this.ForAddViews.ClearBackgroundColor();
                this.AddView(this.ForAddViews);
            }

        }

        public void SetFrame(float left, float top, float width, float height)
        {
            // Left and Top change only for positive values, so a left or top of 0 or less leaves
            // them as they were. SetX and SetY below always apply.
            if (left > 0)
            {
                this.Left = (int)left;
            }
            if (top > 0)
            {
                this.Top = (int)top;
            }
            if (this.ForAddViews != null)
            {
                this.ForAddViews.LayoutParameters.Width = (int)width;
                this.ForAddViews.LayoutParameters.Height = (int)height;
            }
            this.SetX(left);
            this.SetY(top);
            this.LayoutParameters.Width = (int)width;
            this.LayoutParameters.Height = (int)height;
            // Each call passes this view to the parent's AddSubview, after the size has been
            // written.
            ForParentView.AddSubview(this);
        }

        public void AddSubview(Android.Views.View child)
        {
            if (this.ForAddViews != null)
            {
                this.ForAddViews.AddSubview(child);
            }
        }

        /// <summary>
        /// SetBackgroundColor installs a ColorDrawable. Setting its alpha to 0 and assigning it
        /// back leaves the background fully transparent without removing it.
        /// </summary>
        public void ClearBackgroundColor()
        {
            this.SetBackgroundColor(Color.White);
            Drawable bkg = Background;
            bkg.SetAlpha(0);
            Background = bkg;
        }

        /// <summary>
        /// The fill colour is copied only from a plain ColorDrawable background. The gradient then
        /// replaces the background.
        /// </summary>
        public void SetBorderInfo(float width, Android.Graphics.Color color, float cornerRadius)
        {
            GradientDrawable gDrawable = new GradientDrawable();
            gDrawable.SetShape(ShapeType.Rectangle);
            gDrawable.SetCornerRadius(cornerRadius);
            gDrawable.SetStroke((int)width, color);
            if (Background is ColorDrawable)
            {
                var bgcolor = (Background as ColorDrawable).Color;
                gDrawable.SetColor(bgcolor);
            }
            Background = gDrawable;
            Elevation = 0;
        }

        public int GetRectHeight()
        {
            return LayoutParameters.Height;
        }

        public float GetRectPosition()
        {
            return LayoutParameters.Height + GetY();
        }

        public void MoveTo(int x, int y)
        {
            // SmoothScrollTo animates the scroll instead of jumping to the position.
            this.SmoothScrollTo(x, y);
        }
    }
}
