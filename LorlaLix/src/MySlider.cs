/*
 * Wraps Android's SeekBar with the frame, background and bottom-edge helpers shared by the other
 * My* controls, converting float values to the integer Max and Progress a SeekBar uses. SetFrame
 * sets Left and Top only when positive and writes the layout size, leaving placement to the parent
 * that adds the slider.
 */
using System;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;

namespace LorlaLix
{
    public class MySlider : SeekBar
    {
        public object objData;

        public MySlider(BaseController controller) : base(controller)
        {
            // Runs before any layout params exist; it touches only the background.
            ClearBackgroundColor();
            this.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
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

        public void ClearBackgroundColor()
        {
            // White then alpha 0 leaves a transparent ColorDrawable as the background.
            SetBackgroundColor(Color.White);
            var mDrawable = this.Background;
            mDrawable.SetAlpha(0);
            this.Background = mDrawable;
        }

        public void SetTrackColorAndThumbImg(Color minColor, Color maxColor, string img = null)
        {

        }

        public void SetMinMaxValueImage(string minValueImgFile, string maxValueImgFile)
        {

        }

        public void SetMinMaxValue(float minValue, float maxValue)
        {
            // The int cast truncates toward zero, so a maximum of 9.9 becomes 9.
            this.Max = (int)maxValue;
        }

        public void SetCurrentValue(float value)
        {
            // Also truncated, e.g. 0.5 becomes 0.
            this.Progress = (int)value;
        }

        public float GetRectPosition()
        {
            // Bottom edge as layout height plus Y.
            return (this.LayoutParameters.Height + this.GetY());
        }
    }
}
