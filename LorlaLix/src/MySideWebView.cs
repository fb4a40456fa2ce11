using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using CommonTool;

namespace LorlaLix
{
   public class MySideWebView : WebView
    {
        public object objData;
        BaseController Controller { get; set; }
        public MySideWebView(BaseController controller) : base(controller)
        {
            Controller =controller;
            SetBackgroundColor(Color.Argb(0, 0, 0, 0));         //设背景色
            Settings.JavaScriptEnabled = true; 
            Settings.DomStorageEnabled = true;
            // WebStorage.Instance is one object for the whole process, so this clears the
            // JavaScript storage of every origin, not just this view's. Each new instance
            // therefore starts without storage left by earlier pages.
            DeleteWebStorageData();
        }

        public void DeleteWebStorageData()
        {
            WebStorage.Instance.DeleteAllData();
        }
        /// <summary>
        /// Width and height are truncated to whole pixels and replace the existing layout params.
        /// Left and top are applied through SetX and SetY, which adjust translation, so the view is
        /// drawn at that spot relative to its parent.
        /// </summary>
        public void SetFrame(float left,float top,float width,float height)
        {
            LayoutParameters = new ViewGroup.LayoutParams((int)width,(int)height);
            SetX(left);
            SetY(top);
        }

        /// <summary>
        /// Gone also removes the view from layout, so siblings take up its space.
        /// </summary>
        public void SetHidden(bool isHidden)
        {
            if (isHidden)
            {
                Visibility = ViewStates.Gone;
            }
            else
            {
                Visibility = ViewStates.Visible;
            }
        }
        /// <summary>
        /// The background stays a ColorDrawable, only fully transparent, so SetBorderInfo and
        /// CreateCircle still find a ColorDrawable to copy the fill from.
        /// </summary>
        public void ClearBackgroundColor()
        {
            SetBackgroundColor(Color.White);
            Android.Graphics.Drawables.Drawable d = this.Background;
            d.Alpha = 0;
            this.Background = d;
        }
        /// <summary>
        /// A child with no parent passes none of the type checks and is added directly. A child
        /// with a parent is first detached, because a view cannot be added while it still has a
        /// parent.
        /// </summary>
        public void AddSubview(Android.Views.View child)
        {
            var parent = (View)child.Parent;
            if (parent is MyView)
            {
                ((MyView)parent).RemoveView(child);
            }
            else if (parent is RelativeLayout)
            {
                ((RelativeLayout)parent).RemoveView(child);
            }
            else if (parent is MyScrollView)
            {
                ((MyScrollView)parent).RemoveView(child);
            }
            else if (parent is ViewGroup)
            {
                ((ViewGroup)parent).RemoveView(child);
            }
            // WebView derives from AbsoluteLayout, so the child keeps its current width, height,
            // Left and Top. Left and Top are layout positions and exclude any translation. The
            // child must already have layout params.
            AddView(child, new AbsoluteLayout.LayoutParams(child.LayoutParameters.Width,child.LayoutParameters.Height,child.Left, child.Top));
        }
        /// <summary>
        /// The fill is copied only when the current background is a ColorDrawable. Any other
        /// background leaves the new shape with no fill. The stroke width is truncated to an int.
        /// </summary>
        public void SetBorderInfo(float width, Android.Graphics.Color color, float cornerRadius)
        {
            Android.Graphics.Drawables.GradientDrawable gd = new Android.Graphics.Drawables.GradientDrawable();
            gd.SetShape(Android.Graphics.Drawables.ShapeType.Rectangle);
            gd.SetCornerRadius(cornerRadius);
            gd.SetStroke((int)width, color);
            if (Background is Android.Graphics.Drawables.ColorDrawable)
            {
                var c = (Background as Android.Graphics.Drawables.ColorDrawable).Color;
                gd.SetColor((int)c);
            }
            Background = gd;
            Elevation = 0;
        }

        /// <summary>
        /// The radius is half the shorter side. For example, 100 by 60 gives a radius of 30, which
        /// makes a pill shape; only equal sides give a circle. The zero-width stroke draws no
        /// border.
        /// </summary>
        public void CreateCircle(float width, float height)
        {
            Android.Graphics.Drawables.GradientDrawable gd = new Android.Graphics.Drawables.GradientDrawable();
            gd.SetShape(Android.Graphics.Drawables.ShapeType.Rectangle);
            var min = System.Math.Min(width, height);
            gd.SetCornerRadius((float)(((double)min) / 2));
            gd.SetStroke(0, Color.White);
            if (Background is Android.Graphics.Drawables.ColorDrawable)
            {
                var c = (Background as Android.Graphics.Drawables.ColorDrawable).Color;
                gd.SetColor((int)c);
            }
            Background = gd;
            Elevation = 0;
        }

        /// <summary>
        /// This returns the raw layout height, which is negative for match-parent or wrap-content
        /// unless SetFrame set a pixel size.
        /// </summary>
        public float GetRectHeight()
        {
            return LayoutParameters.Height;
        }

        /// <summary>
        /// This returns the bottom edge. For example, height 200 at Y 50 gives 250.
        /// </summary>
        public float GetRectPosition()
        {
            return LayoutParameters.Height + GetY();
        }

        public void ReleaseImage()
        {
            SetBackgroundResource(0);
            SetBackgroundDrawable(null);
        }

        /// <summary>
        /// The null callback means the script's result is discarded.
        /// </summary>
        public void EvaluateJavascript(string url)
        {
            EvaluateJavascript(url,null);
        }

        public void SetMyWebViewClient(MyView view,SideHybridWebViewClient.FromJsHandler handle, MyActivityIndicatorView indicatorView)
        {
            SetWebViewClient(new SideHybridWebViewClient(Controller,view,handle, indicatorView));
        }
    }
}
