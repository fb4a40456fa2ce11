/*
 * Wraps EditText as a single input field with helpers for frame, keyboard type, alignment, border,
 * padding and font size. SetPadding passes its value through CommonFunction.ConvertDp2Px, and
 * SetTextFontSize passes its value through CommonFunction.ConvertPx2Dp before assigning TextSize.
 * Within this class, ValueChanged is invoked only from SetText, not when the user types.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using CommonTool;
using System;

namespace LorlaLix
{
    public class MyTextField : EditText
    {
        public delegate void ValueChangeHandler(string msg);
        /// <summary>
        /// A public delegate field rather than an event, so assigning it replaces any earlier
        /// handler instead of adding one.
        /// </summary>
        public ValueChangeHandler ValueChanged;
        public object objData;
        private BaseController Controller { get; set; }

        public MyTextField(BaseController controller) : base(controller)
        {
            Controller = controller;
            this.SetTextColor(Color.Black);
            this.SetHintTextColor(Color.LightGray);
            this.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
        }

        public void SetKeyboardType(InputTypes type)
        {
            this.InputType = type;
        }

        public void SetFrame(float left, float top, float width, float height)
        {
            if (left > 0)
                Left = (int)left;

            if (top > 0)
                Top = (int)top;

            this.LayoutParameters.Width = (int)width;
            this.LayoutParameters.Height = (int)height;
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

        [Android.Runtime.Register("INPUT_METHOD_SERVICE")]
        public void EndEditing(bool isClose)
        {
            // True hides the soft keyboard for this field's window and returns; false focuses the
            // field and moves the cursor past the last character.
            if (isClose)
            {
                //hide keyboard
                var inputMethodManager = Controller.GetSystemService(Context.InputMethodService) as Android.Views.InputMethods.InputMethodManager;
                inputMethodManager.HideSoftInputFromWindow(WindowToken, 0);
                return;
            }

            this.RequestFocus();
            // With text "abc" the selection index is 3, placing the cursor at the end.
            SetSelection(this.Text.Length);
        }

        public void SetTextAlignment(GravityFlags flg)
        {
            this.Gravity = flg;
        }

        public void SetBorderInfo(float width, Android.Graphics.Color color, float cornerRadius)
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
            // Elevation 0 removes any shadow the default EditText background would cast.
            this.Elevation = 0f;
        }

        public void SetPadding(float padding)
        {
            // Only the start padding is set; top, end and bottom become 0, replacing whatever
            // padding the EditText had.
            this.SetPaddingRelative((int)CommonFunction.ConvertDp2Px(Controller, padding), 0, 0, 0);
        }

        public void SetTextFontSize(float size)
        {
            // The converted value goes to TextSize, which Android reads as scaled pixels.
            size = CommonFunction.ConvertPx2Dp(Controller, size);
            this.TextSize = size;
        }

        public float GetRectPosition()
        {
            // Bottom edge as layout height plus Y.
            return (this.LayoutParameters.Height + this.GetY());
        }
    }
}
