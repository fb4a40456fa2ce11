using Android.Webkit;

using System;
using Android.Content;
using Android.Widget;
using Android.Views;
using Android.Graphics.Drawables;
using Android.Graphics;


namespace LorlaLix
{
    public class MyWebView : WebView
    {
        public object objData;
        private BaseController Controller
        {
            get;
            set;
        }

        public MyWebView(BaseController controller) : base(controller)
        {
            Controller = controller;
            // 設定 背景為透明 ,參數為 ARGB

            this.SetBackgroundColor(Color.Argb(0, 0, 0, 0));

            this.Settings.JavaScriptEnabled = true;
            this.Settings.DomStorageEnabled = true;
            // WebStorage.Instance is shared by every WebView in the app, so creating one of these
            // clears Web Storage and web databases for all of them.
            DeleteWebStorageData();
        }

        public void DeleteWebStorageData()
        {
            WebStorage.Instance.DeleteAllData();
        }
        /// <summary>
        /// Size is truncated to whole pixels; position is applied through SetX and SetY, not
        /// through layout parameters.
        /// </summary>
        public void SetFrame(float left, float top, float width, float height)
        {
            this.LayoutParameters = new ViewGroup.LayoutParams((int)width, (int)height);
            this.SetX(left);
            this.SetY(top);
        }

        public void SetHidden(bool isHidden)
        {
            if (isHidden)
            {
                this.Visibility = ViewStates.Gone;
            }
            else
            {
                this.Visibility = ViewStates.Visible;
            }
        }
        public void ClearBackgroundColor()
        {
            this.SetBackgroundColor(Color.White);//解决白底问题
            Android.Graphics.Drawables.Drawable background = this.Background;
            // Alpha 0 on the white drawable leaves the background fully transparent while keeping
            // a drawable in place.
            background.SetAlpha(0);
            this.Background = background;
        }

        /// <summary>
        /// Android throws when adding a view that still has a parent, so the child is first removed
        /// from its current one. WebView is an AbsoluteLayout, so the child is then placed by its
        /// current width, height, Left and Top.
        /// </summary>
        public void AddSubview(Android.Views.View child)
        {
            Android.Views.View parent = (Android.Views.View)child.Parent;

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

            AddView(child, new Android.Widget.AbsoluteLayout.LayoutParams(child.LayoutParameters.Width,
                                                                          child.LayoutParameters.Height,
                                                                          child.Left,
                                                                          child.Top));
        }

        /// <summary>
        /// Replaces the background with a rounded rectangle with the given stroke; the fill color
        /// is kept only when the old background is a plain ColorDrawable, otherwise the new shape
        /// has no fill.
        /// </summary>
        public void SetBorderInfo(float width, Android.Graphics.Color color, float cornerRadius)
        {
            GradientDrawable CircleDrawable = new GradientDrawable();
            CircleDrawable.SetShape(ShapeType.Rectangle);
            CircleDrawable.SetCornerRadius(cornerRadius);
            CircleDrawable.SetStroke((int)width, color);

            //保持背景不变
            if (this.Background is ColorDrawable)
            {
                Android.Graphics.Color bgColor = (this.Background as ColorDrawable).Color;
                CircleDrawable.SetColor(bgColor);
            }

            this.Background = CircleDrawable;
            this.Elevation = 0;
        }

        public void CreateCircle(float width, float height)
        {
            GradientDrawable CircleDrawable = new GradientDrawable();
            CircleDrawable.SetShape(ShapeType.Rectangle);

            // Corner radius is half the shorter side: 100 by 60 gives radius 30, a pill shape, and
            // equal sides give a circle.
            double min = Math.Min(width, height);
            CircleDrawable.SetCornerRadius((float)min / 2);
            CircleDrawable.SetStroke(0, Color.White);

            //保持背景不变
            if (this.Background is ColorDrawable)
            {
                Android.Graphics.Color bgColor = (this.Background as ColorDrawable).Color;
                CircleDrawable.SetColor(bgColor);
            }

            this.Background = CircleDrawable;
            this.Elevation = 0;

        }

        public float GetRectHeight()
        {
            return this.LayoutParameters.Height;
        }

        public float GetRectPosition()
        {
            // Bottom edge of the view: with Y at 50 and height 200 this returns 250.
            return this.LayoutParameters.Height + this.GetY();
        }

        public void ReleaseImage()
        {
            this.SetBackgroundResource(0);
            this.SetBackgroundDrawable(null);//使用SetBackgroundResource方法，背景会显示不出
        }

        public void EvaluateJavascript(string url)
        {
            // The result callback is null, so the script's return value is discarded.
            EvaluateJavascript(url, null);
        }

        public void SetMyWebViewClient(MyView view,HybridWebViewClient.FromJsHandler handle)
        {
            this.SetWebViewClient(new HybridWebViewClient(Controller, view,handle));
        }


    }
}
