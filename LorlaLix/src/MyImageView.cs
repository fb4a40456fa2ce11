/*
 * Extends ImageView with frame, visibility, border and image-loading helpers. Images from
 * resources get a fixed padding of INTERVAL/20 on every side. SetBorderInfo and CreateCircle only
 * record a border width and corner radius, which SetImageWithBitmap later uses to crop incoming
 * bitmaps. They therefore affect only bitmaps set after them.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using CommonTool;

namespace LorlaLix
{
    public class MyImageView : ImageView
    {
        public object objData;

        /// <summary>
        /// Border width and corner radius used by SetImageWithBitmap for cropping. Both 0 means
        /// bitmaps are shown uncropped.
        /// </summary>
        private int WidthOfBorder;

        private int CornerRadius;
        private BaseController Controller { get; set; }

        public MyImageView(BaseController controller) : base(controller)
        {
            this.Controller = controller;
            this.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
        }

        public void SetBackgroundImageMode(ImageView.ScaleType mode)
        {
            this.SetScaleType(mode);
        }

        /// <summary>
        /// Left and Top change only for positive values. Width and height are cast to int and
        /// always written to the layout parameters.
        /// </summary>
        public void SetFrame(float left, float top, float width, float height)
        {
            if (left > 0)
            {
                this.Left = (int)left;
            }
            if (top > 0)
            {
                this.Top = (int)top;
            }

            this.LayoutParameters.Width = (int)width;
            this.LayoutParameters.Height = (int)height;
        }

        public void SetHidden(Boolean isHidden)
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

        public void SetImageFromFile(Int32 img)
        {
            // Uses FitCenter. The two-argument overload already applies the same padding, so the
            // SetPadding below leaves it unchanged.
            this.SetImageFromFile(img, ScaleType.FitCenter);
            this.SetPadding((int)(CommonConst.INTERVAL / 20.0f), (int)(CommonConst.INTERVAL / 20.0f), (int)(CommonConst.INTERVAL / 20.0f), (int)(CommonConst.INTERVAL / 20.0f));
        }

        public void SetImageFromFile(Int32 img, ScaleType scaleType)
        {
            // Resource id 0 removes the old image before the new one and its scale type are
            // applied.
            this.ClearImageFromFile();
            SetImageResource(img);
            this.SetScaleType(scaleType);
            this.SetPadding((int)(CommonConst.INTERVAL / 20.0f), (int)(CommonConst.INTERVAL / 20.0f), (int)(CommonConst.INTERVAL / 20.0f), (int)(CommonConst.INTERVAL / 20.0f));
        }

        public void SetImageWithColor(Int32 img, Android.Graphics.Color color)
        {
            SetImageFromFile(img);
            // SrcIn keeps the colour only where the image is opaque, so the icon's shape is drawn
            // in that single colour.
            SetColorFilter(color, PorterDuff.Mode.SrcIn);
        }

        public void ClearImageFromFile()
        {
            SetImageResource(0);
        }

        public void ClearBackgroundColor()
        {
            // All four ARGB components are 0, giving a fully transparent colour.
            this.SetBackgroundColor(Android.Graphics.Color.Argb(0, 0, 0, 0));
        }

        public void SetBorderInfo(float width, Android.Graphics.Color color, float cornerRadius = 0)
        {
            GradientDrawable gDrawable = new GradientDrawable();
            gDrawable.SetShape(ShapeType.Rectangle);
            gDrawable.SetCornerRadius(cornerRadius);
            gDrawable.SetStroke((int)width, color);
            // The fill is copied only from a plain ColorDrawable background. Unlike MyImageButton,
            // the border colour is not stored.
            if (Background is ColorDrawable)
            {
                var bgcolor = (Background as ColorDrawable).Color;
                gDrawable.SetColor(bgcolor);
            }
            WidthOfBorder = (int)width;
            CornerRadius = (int)cornerRadius;

            Background = gDrawable;
            Elevation = 0;
        }

        public void SetImageWithBitmap(Bitmap bitmap)
        {
            if (WidthOfBorder != 0 || CornerRadius != 0)
            {
                bitmap = CommonFunction.GetCroppedBitmap(bitmap, WidthOfBorder, CornerRadius, LayoutParameters.Width, LayoutParameters.Height);
            }
            SetImageBitmap(bitmap);
        }

        public void SetImageWithFile(Int32 img)
        {
            SetScaleType(ScaleType.FitXy);
            SetImageResource(img);
        }

        /// <summary>
        /// Only stores a corner radius of half the longer side: 80 by 60 gives 40. Nothing is
        /// redrawn until SetImageWithBitmap crops a bitmap with it.
        /// </summary>
        public void CreateCircle(float width, float height)
        {
            var cornerRadius = Math.Max(width, height);

            CornerRadius = (int)(cornerRadius / 2);
        }

        public float GetRectHeight()
        {
            return LayoutParameters.Height;
        }

        public float GetRectPosition()
        {
            return LayoutParameters.Height + GetY();
        }

        public void ReleaseImage()
        {
            // Goes through SetImageFromFile, so besides clearing the image it also resets the
            // scale type to FitCenter and the padding.
            SetImageFromFile(0);
        }
    }
}
