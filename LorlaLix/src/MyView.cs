/*
 * Provides the AbsoluteLayout container that the other My* controls are placed into by frame. A
 * new view starts sized to Common.ScreenWidth by Common.ScreenHeight at the origin; SetFrame
 * replaces the layout params with the given size and offset and also moves the view to that point.
 * AddSubview detaches a child from a known previous parent and re-adds it with absolute params
 * built from the child's layout size and its Left and Top, so the Left and Top written by the
 * children's SetFrame methods become their position here. The background helpers keep a
 * ColorDrawable where they can, so SetBorderInfo and CreateCircle can carry its fill color into a
 * GradientDrawable.
 */
using System;
using Android.Views;
using Android.Widget;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Graphics;

namespace LorlaLix
{
    public class MyView : AbsoluteLayout
    {
        public object objData;
        private BaseController Controller { get; set; }
        bool IsShowBackground;
        /// <summary>
        /// Drawable resource id kept so ClearBackgroundColor can restore it; 0 means none.
        /// </summary>
        int BackgroundImg;

        public MyView(BaseController controller, bool isShowBackgroundImg, int backgroundFileName) : base(controller)
        {
            Controller = controller;
            SetBackgroundColor(Color.White);
            this.LayoutParameters = new AbsoluteLayout.LayoutParams((int)Common.ScreenWidth, (int)Common.ScreenHeight, 0, 0);
            IsShowBackground = isShowBackgroundImg;
            BackgroundImg = backgroundFileName;
			// Replaces the white color set above with the resource drawable.
			SetBackgroundResource(backgroundFileName);
        }

        public MyView(BaseController controller) : base(controller)
        {
            Controller = controller;
            this.SetBackgroundColor(Color.White);
            this.LayoutParameters = new AbsoluteLayout.LayoutParams((int)Common.ScreenWidth, (int)Common.ScreenHeight, 0, 0);

        }

        public void SetFrame(float left, float top, float width, float height)
        {
            // Nothing here adds the view to a parent; a later AddSubview copies the width and
            // height from these params.
            this.LayoutParameters = new AbsoluteLayout.LayoutParams((int)width, (int)height, (int)left, (int)top);
            this.SetX(left);
            this.SetY(top);
        }

        public void SetHidden(bool isHidden)
        {
            if (isHidden == true)
            {
                Visibility = ViewStates.Gone;
            }
            else
            {
                Visibility = ViewStates.Visible;
            }
        }

        public void ClearBackgroundColor()
        {
            // White then alpha 0 leaves a transparent ColorDrawable, and a background resource
            // given at construction is then put back, so a view built with an image keeps it.
            this.SetBackgroundColor(Android.Graphics.Color.White);
            var mDrawable = this.Background;
            mDrawable.SetAlpha(0);
            this.Background = mDrawable;
			
			if (this.BackgroundImg != 0)
            {
				SetBackgroundResource(this.BackgroundImg);
            }
        }

        public void AddSubview(Android.Views.View child)
        {
            // Android rejects adding a view that still has a parent, so a child must be unparented
            // or held by a MyView, RelativeLayout or MyScrollView, the only parents detached here.
            var par = (Android.Views.View) child.Parent;
            if (par is MyView)
            {
                // remove from old father
                ((MyView)par).RemoveView(child);
            }
            else if (par is RelativeLayout)
            {
                // remove from old father
                ((RelativeLayout)par).RemoveView(child);

            }
            else if (par is MyScrollView)
            {
                // remove from old father
                ((MyScrollView)par).RemoveView(child);
            }

            // A child framed at left 20, top 40, 100 by 50 is added with AbsoluteLayout params of
            // 100x50 at (20, 40).
            this.AddView(child, new AbsoluteLayout.LayoutParams(child.LayoutParameters.Width, child.LayoutParameters.Height, child.Left, child.Top));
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
        }

        public void CreateCircle(float width, float height)
        {
            GradientDrawable gdrawable = new GradientDrawable();
            gdrawable.SetShape(Android.Graphics.Drawables.ShapeType.Rectangle);
            // The radius is half the shorter side: 80x60 gives 30, so a square becomes a circle
            // and a wider rectangle a pill.
            double min = Math.Min(width, height);
            gdrawable.SetCornerRadius((float)(min / 2));
            // A zero-width stroke, so no border is drawn.
            gdrawable.SetStroke(0, Color.White);

            if (this.Background is ColorDrawable)
            {
                var bgcolor = ((this.Background) as ColorDrawable).Color;
                gdrawable.SetColor((int)bgcolor);
            }

            this.Background = gdrawable;
            this.Elevation = 0f;
        }

        public float GetRectHeight()
        {
            return this.LayoutParameters.Height;
        }

        public float GetRectPosition()
        {
            return (this.LayoutParameters.Height + this.GetY());
        }

        public void ReleaseImage()
        {
            // release image
            this.SetBackgroundResource(0);
            this.SetBackgroundDrawable(null);
        }
    }
}
