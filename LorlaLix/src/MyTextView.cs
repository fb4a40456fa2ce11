/*
 * Presents editable text as an EditText subclass with a white background, black text aligned
 * top-left and a default size derived from CommonConst.INTERVAL. It mirrors MyTextField's helpers
 * and adds bold sizing, auto-height framing and visibility. SetFrame sets Left and Top and also
 * moves the view with SetX and SetY when a coordinate is positive. SetBorderInfo passes the stroke
 * width through CommonFunction.ConvertDp2Px, unlike the MyView and MyTextField versions.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using CommonTool;
using System;

namespace LorlaLix
{
    public class MyTextView : EditText
    {
        public object objData;
        private BaseController Controller { get; set; }

        public delegate void ValueChangeHandler(string msg);
        public ValueChangeHandler ValueChanged;
        public MyTextView(BaseController controller) : base(controller)
        {
            Controller = controller;
            this.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            this.SetBackgroundColor(Android.Graphics.Color.White);
            SetTextAlignment(GravityFlags.Top | GravityFlags.Left);
            this.SetTextColor(Android.Graphics.Color.Black);
            // Default size is 15/20 of CommonConst.INTERVAL, e.g. an INTERVAL of 40 gives 30,
            // passed through SetTextFontSize, which also resets the typeface to normal.
            SetTextFontSize(CommonConst.INTERVAL * 15.0f / 20.0f);
        }

        /// <summary>
        /// Same setup as the one-argument constructor, then the initial text; assigning Text here
        /// does not invoke ValueChanged.
        /// </summary>
        public MyTextView(BaseController controller, String text) : base(controller)
        {
            Controller = controller;
            this.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            this.SetBackgroundColor(Android.Graphics.Color.White);
            SetTextAlignment(GravityFlags.Top | GravityFlags.Left);
            this.SetTextColor(Android.Graphics.Color.Black);
            SetTextFontSize(CommonConst.INTERVAL * 15.0f / 20.0f);
            Text = text;
        }

        public void ClearBackgroundColor()
        {
            // A fully transparent ColorDrawable, so SetBorderInfo still carries this color over as
            // the fill.
            this.SetBackgroundColor(Android.Graphics.Color.Argb(0, 0, 0, 0));
        }

        public void SetFrame(float left, float top, float width, float height)
        {
            // A left or top of zero or less is skipped, so the view keeps its previous position on
            // that axis instead of moving to 0.
            if (left > 0)
            {
                Left = (int)left;
                this.SetX(left);
            }

            if (top > 0)
            {
                Top = (int)top;
                this.SetY(top);
            }

            this.LayoutParameters.Width = (int)width;
            this.LayoutParameters.Height = (int)height;
        }

        public void EndEditing(bool isClose)
        {
            if (isClose)
            {
                //hide keyboard
                var inputMethodManager = Controller.GetSystemService(Context.InputMethodService) as Android.Views.InputMethods.InputMethodManager;
                inputMethodManager.HideSoftInputFromWindow(WindowToken, 0);
            }
            else
            {
                this.RequestFocus();
                SetSelection(this.Text.Length);

            }
        }

        public void SetRectForAutoHeight(float x, float y, float width)
        {
            this.Gravity = GravityFlags.Left | GravityFlags.CenterVertical;
            // Height is passed as the WrapContent constant, so the text decides its height;
            // LayoutParameters.Height then holds that constant, and GetRectHeight and
            // GetRectPosition report it rather than a measured height.
            SetFrame ((int)x, (int)y, (int)width, ViewGroup.LayoutParams.WrapContent);
        }

        public void SetText(String text)
        {
            this.Text = text;
            // Notifies with the same string just assigned, and only when a handler is set.
            if (ValueChanged != null)
            {
                ValueChanged(text);
            }
        }

        public void SetTextFontSizeBold(float size)
        {
            size = CommonFunction.ConvertPx2Dp(Controller, size);
            this.TextSize = size;

            // A null typeface lets Android pick the default family in bold.
            this.SetTypeface(null, TypefaceStyle.Bold);
        }

        public void SetTextFontSize(float size)
        {
            size = CommonFunction.ConvertPx2Dp(Controller, size);
            this.TextSize = size;

            this.SetTypeface(null, TypefaceStyle.Normal);
        }

        public void SetBorderInfo(float width, Android.Graphics.Color color, float cornerRadius)
        {
            GradientDrawable gdrawable = new GradientDrawable();
            gdrawable.SetShape(Android.Graphics.Drawables.ShapeType.Rectangle);
            gdrawable.SetCornerRadius(cornerRadius);
            // Here the width is passed through ConvertDp2Px before it becomes the stroke, unlike
            // the width passed to SetBorderInfo in MyView and MyTextField.
            gdrawable.SetStroke((int)CommonFunction.ConvertDp2Px(Controller, width), color);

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

        public void SetTextAlignment(GravityFlags flg)
        {
            this.Gravity = flg;
        }

        public void SetHidden(bool isHidden)
        {
            if (isHidden == true)
            {
                // Gone rather than Invisible, so hidden text also frees its layout space.
                Visibility = ViewStates.Gone;
            }
            else
            {
                Visibility = ViewStates.Visible;
            }
        }

        public float GetRectHeight()
        {
            return this.LayoutParameters.Height;
        }

        public float GetRectPosition()
        {
            // Bottom edge as layout height plus Y.
            return (this.LayoutParameters.Height + this.GetY());
        }
    }
}
