/*
 * Extends ImageButton with frame, border, circle, title and image helpers. When built with a
 * parent view, the button creates a MyView overlay container and attaches it to that parent (a
 * MyScrollView or MyView), not inside itself. Titles and other children go into that overlay
 * through AddSubview, and SetFrame, CreateCircle, RotationButton and ClearBackgroundColor keep the
 * overlay in step with the button. SetBorderInfo stores its width, colour and radius so that
 * ClearBackgroundImage can rebuild the border and SetImageWithBitmap can crop bitmaps to match.
 */
using System;
using Android.Widget;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.OS;

namespace LorlaLix
{
    public class MyImageButton : ImageButton
    {
        public object objData;
        private BaseController Controller { get; set; }

        private MyLabel Text { get; set; }

        public MyView ForAddViews { get; set; }

        private View ForParentView { get; set; }

        /// <summary>
        /// Resource id of the current background image, where 0 means none. ClearBackgroundColor
        /// puts it back when it is non-zero.
        /// </summary>
        private int BackgroundImg;

        private bool IsShowBackground;

        /// <summary>
        /// Border values recorded by SetBorderInfo. They stay White, 0 and 0 until it is called,
        /// and ClearBackgroundImage reuses them.
        /// </summary>
        private Android.Graphics.Color BorderColor = Color.White;

        private int WidthOfBorder;

        private int CornerRadius;

        public MyImageButton(BaseController context) : base(context)
        {
            this.Controller = context;
            this.SetBackgroundColor(Color.White);
            this.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
        }

        /// <summary>
        /// The overlay is sized from the button's Left, Top and WrapContent values at construction
        /// time, and SetFrame later moves and resizes it. With any other parent type the overlay is
        /// created but not attached.
        /// </summary>
        public MyImageButton(BaseController context, View view) : base(context)
        {
            this.Controller = context;
            this.ForParentView = view;
            this.SetBackgroundColor(Color.White);
            this.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            if (ForAddViews == null)
            {
                ForAddViews = new MyView(Controller);
                ForAddViews.SetFrame(this.Left, this.Top, this.LayoutParameters.Width, this.LayoutParameters.Height);
                ForAddViews.ClearBackgroundColor();
                if (ForParentView is MyScrollView)
                {
                    ((MyScrollView)ForParentView).AddSubview(ForAddViews);
                }
                else if (ForParentView is MyView)
                {
                    ((MyView)ForParentView).AddSubview(ForAddViews);
                }
            }
        }

        /// <summary>
        /// Children go only to the overlay, so on a button built without a parent view this does
        /// nothing.
        /// </summary>
        public void AddSubview(View child)
        {
            if (ForAddViews != null)
            {
                ForAddViews.AddSubview(child);
            }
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

        /// <summary>
        /// Left and Top change only when positive, but the overlay's SetX and SetY always receive
        /// the given values, so the overlay follows the frame even at 0.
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
            if (this.ForAddViews != null)
            {
                this.ForAddViews.SetX(left);
                this.ForAddViews.SetY(top);
                this.ForAddViews.LayoutParameters.Width = (int)width;
                this.ForAddViews.LayoutParameters.Height = (int)height;
            }
            this.LayoutParameters.Width = (int)width;
            this.LayoutParameters.Height = (int)height;
        }

        public void SetBackgroundImage(int imageFile)
        {
            this.SetBackgroundResource(imageFile);
            BackgroundImg = imageFile;
        }

        /// <summary>
        /// Background resource 0 removes the background image, and the stored border is then
        /// redrawn so the button keeps its outline.
        /// </summary>
        public void ClearBackgroundImage()
        {
            SetBackgroundImage(0);
            SetBorderInfo(WidthOfBorder, BorderColor, CornerRadius);
        }

        /// <summary>
        /// The title label is created once and centred, and later calls only change its text. It is
        /// added to the overlay, so it appears only on buttons built with a parent view.
        /// </summary>
        public void SetTitle(String title)
        {
            if (Text == null)
            {
                Text = new MyLabel(Controller);
                Text.SetTextAlignment(GravityFlags.Center);
            }
            Text.SetText(title);

            AddSubview(Text);
        }

        public void SetTitleColor(Android.Graphics.Color color)
        {
            if (Text != null)
            {
                Text.SetTextColor(color);
            }
        }

        public void SetTitleFont(float fsize, bool isBold)
        {
            if (Text != null)
            {
                if (isBold)
                {
                    Text.SetTextFontSizeBold(fsize);
                }
                else
                {
                    Text.SetTextFontSize(fsize);
                }
            }
        }

        public string GetTitle()
        {
            var text = string.Empty;
            if (Text != null)
            {
                text = Text.GetText();
            }
            return text;
        }

        /// <summary>
        /// Makes the background transparent, then puts back any background image, so a set image
        /// survives this call.
        /// </summary>
        public void ClearBackgroundColor()
        {
            this.SetBackgroundColor(Color.White);
            Drawable bkg = Background;
            bkg.SetAlpha(0);
            Background = bkg;
            if (this.ForAddViews != null)
            {
                this.ForAddViews.ClearBackgroundColor();
            }
            if (BackgroundImg != 0)
            {
                this.SetBackgroundResource(BackgroundImg);
            }
        }

        /// <summary>
        /// After a background image or an earlier gradient there is no ColorDrawable, so the new
        /// shape has no fill.
        /// </summary>
        public void SetBorderInfo(float width, Android.Graphics.Color color, float cornerRadius = 0)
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
            WidthOfBorder = (int)width;
            CornerRadius = (int)cornerRadius;
            BorderColor = color;
            Background = gDrawable;
            Elevation = 0;
        }

        /// <summary>
        /// The radius is half the shorter side, so the shorter side becomes a full semicircle: 120
        /// by 80 gives 40. The stroke has width 0 in the fill colour, and the overlay gets the same
        /// shape.
        /// </summary>
        public void CreateCircle(float width, float height)
        {
            GradientDrawable gDrawable = new GradientDrawable();
            gDrawable.SetShape(ShapeType.Rectangle);

            var cornerRadius = Math.Min(width, height);
            var bgcolor = Color.White;
            if (Background is ColorDrawable)
            {
                bgcolor = (Background as ColorDrawable).Color;
                gDrawable.SetColor(bgcolor);
            }
            gDrawable.SetCornerRadius(cornerRadius / 2);
            gDrawable.SetStroke(0, bgcolor);
            Background = gDrawable;

            Elevation = 0;
            if (this.ForAddViews != null)
            {
                this.ForAddViews.CreateCircle(width, height);
            }
        }

        /// <summary>
        /// Lays out an icon above a caption. The image is a width-by-width square at the top, and
        /// the multi-line label starts at y = width. Nothing is built when width exceeds height.
        /// </summary>
        public void CreateBtnPicTitle(float width, float height, String title, int imgPath, string urlImgPath)
        {
            if (width > height)
            {
                return;
            }
            this.ClearBackgroundColor();
            MyImageView mImgBtn = new MyImageView(Controller);
            mImgBtn.SetFrame(0, 0, width, width);
            mImgBtn.SetImageFromFile(imgPath);
            AddSubview(mImgBtn);

            MyLabel mLblBtnTitle = new MyLabel(Controller, title);
            mLblBtnTitle.SetTextFontSize(CommonTool.CommonConst.INTERVAL * 15 / 20);
            mLblBtnTitle.SetMultiLines();
            mLblBtnTitle.SetRectForAutoHeight(0.0f, width, width);
            mLblBtnTitle.SetTextAlignment(GravityFlags.Center);
            this.AddSubview(mLblBtnTitle);

            // GetRectPosition gives the label's height plus its Y, so the button's height reaches
            // the caption's bottom edge.
            this.SetFrame(this.Left, this.Top, width, mLblBtnTitle.GetRectPosition());

            // The URL and the image view go to BaseService.ShowUriPictureAsync after the bundled
            // image is set. The call is not awaited.
            if (!string.IsNullOrEmpty(urlImgPath))
            {
                BaseService.ShowUriPictureAsync(urlImgPath, mImgBtn, CommonTool.CommonConst.LOAD_TYPE_UIIMG);
            }

        }

        /// <summary>
        /// 设置背景图片填充方式
        /// </summary>
        /// <param name="mode"></param>
        public void SetBackgroundImageMode(ImageView.ScaleType mode)
        {
            SetScaleType(mode);
        }

        public float GetRectHeight()
        {
            return LayoutParameters.Height;
        }

        public float GetRectPosition()
        {
            return LayoutParameters.Height + GetY();
        }

        /// <summary>
        /// Rotates the button and its overlay by the same number of degrees so overlaid children
        /// stay aligned.
        /// </summary>
        internal void RotationButton(int iRandom)
        {
            Rotation = iRandom;
            if (ForAddViews != null)
            {
                ForAddViews.Rotation = iRandom;
            }
        }

        /// <summary>
        /// Cropping uses the stored border width, the corner radius and the layout size. It is
        /// skipped when both stored values are 0.
        /// </summary>
        public void SetImageWithBitmap(Bitmap bitmap)
        {
            if(WidthOfBorder != 0 || CornerRadius !=0)
            {
                bitmap = CommonFunction.GetCroppedBitmap(bitmap, WidthOfBorder, CornerRadius, LayoutParameters.Width, LayoutParameters.Height);
            }
            SetImageBitmap(bitmap);
        }

        public void SetImageWithFile(Int32 img)
        {
            this.SetScaleType(ImageView.ScaleType.FitXy);
            SetImageResource(img);
        }

        /// <summary>
        /// Clears the stored background image id first so a later ClearBackgroundColor does not
        /// restore it, then removes the background and every image source.
        /// </summary>
        public void ReleaseImage()
        {
            this.SetBackgroundImage(0);
            SetBackgroundDrawable(null);
            SetImageBitmap(null);
            SetImageDrawable(null);
            SetImageResource(0);
        }
    }
}
