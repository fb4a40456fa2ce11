/*
 * A Button with helpers for frame, font, border, circle and picture-with-title styles. When built
 * with a parent view, it also places a transparent MyView overlay on that parent, but only if the
 * parent is a MyScrollView or MyView. Child views such as images go on that overlay, and SetFrame,
 * SetHidden, CreateCircle and RotationButton update both so they stay aligned. The background
 * image resource or bitmap is remembered so ClearBackgroundColor can put it back. The border width
 * and corner radius are remembered so a later bitmap is cropped to the same shape.
 */
using System;
using Android.Widget;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;

namespace LorlaLix
{
    public class MyButton : Button
    {
        public object objData;
        private BaseController Controller { get; set; }

        public MyView ForAddViews { get; set; }

        private View ForParentView { get; set; }

        private int BackgroundImg;

        private Bitmap BackgroundBitmap;

        private int WidthOfBorder;

        private int CornerRadius;

        public MyButton(BaseController context) : base(context)
        {
            this.Controller = context;
            initButton();
        }

        public MyButton(BaseController context, View view) : base(context)
        {
            this.Controller = context;
            this.ForParentView = view;
            initButton();
            // ForAddViews is always null at this point. The overlay copies the button's current
            // position and the WrapContent sizes from initButton, so a SetFrame call is needed to
            // give it a real size. With any other kind of parent, the overlay is made but never
            // attached.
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

        // ボタンの初期設定（タイトルは中央、大文字にしない）
        private void initButton()
        {
            this.SetBackgroundColor(Color.White);
            this.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            this.SetAllCaps(false);
            this.SetPadding(0, 0, 0, 0);
            this.Gravity = GravityFlags.Center;
            this.SetTextColor(Color.Black);
            // Title size is fifteen twentieths of INTERVAL, converted by ConvertPx2Dp before it
            // becomes TextSize.
            this.SetTitleFont(CommonTool.CommonConst.INTERVAL * 15 / 20, false);
        }

        public void AddSubview(View child)
        {
            // Without an overlay, the child is silently dropped.
            if (ForAddViews != null)
            {
                ForAddViews.AddSubview(child);
            }
        }

        public void SetHidden(Boolean isHidden)
        {
            ViewStates state = isHidden ? ViewStates.Gone : ViewStates.Visible;
            this.Visibility = state;
            if (ForAddViews != null)
            {
                ForAddViews.Visibility = state;
            }
        }

        public void SetFrame(float left, float top, float width, float height)
        {
            // Left and top are applied to the button only when positive, but the overlay's X and Y
            // are set unconditionally, including to zero.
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
            // Forgetting the bitmap makes ClearBackgroundColor restore this resource instead.
            BackgroundBitmap = null;
        }

        // ネットから取得した画像を背景にする
        public void SetBackgroundBitmap(Bitmap bitmap)
        {
            // Cropping uses the current border, radius and layout size, so SetBorderInfo and
            // SetFrame must come before this call to affect the result.
            if (bitmap != null && (WidthOfBorder != 0 || CornerRadius != 0))
            {
                bitmap = CommonFunction.GetCroppedBitmap(bitmap, WidthOfBorder, CornerRadius, LayoutParameters.Width, LayoutParameters.Height);
            }
            BackgroundBitmap = bitmap;
            BackgroundImg = 0;
            Background = bitmap == null ? null : new BitmapDrawable(Resources, bitmap);
        }

        public void SetTitle(String title)
        {
            this.Text = title;
        }

        public void SetTitleColor(Android.Graphics.Color color)
        {
            this.SetTextColor(color);
        }

        public void SetTitleFont(float fsize, bool isBold)
        {
            this.TextSize = CommonFunction.ConvertPx2Dp(Controller, fsize);
            this.SetTypeface(null, isBold ? TypefaceStyle.Bold : TypefaceStyle.Normal);
        }

        public void ClearBackgroundColor()
        {
            this.SetBackgroundColor(Color.White);
            // Setting white and then alpha 0 makes the plain background transparent. A remembered
            // image resource, or else a remembered bitmap, is then reapplied so that clearing the
            // colour keeps the picture.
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
            else if (BackgroundBitmap != null)
            {
                Background = new BitmapDrawable(Resources, BackgroundBitmap);
            }
        }

        public void SetBorderInfo(float width, Android.Graphics.Color color, float cornerRadius = 0)
        {
            GradientDrawable gDrawable = new GradientDrawable();
            gDrawable.SetShape(ShapeType.Rectangle);
            gDrawable.SetCornerRadius(cornerRadius);
            gDrawable.SetStroke((int)width, color);
            // Only a solid ColorDrawable background passes its colour into the fill. Any other
            // background, such as an image, is replaced by an unfilled outline.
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

        public void CreateCircle(float width, float height)
        {
            GradientDrawable gDrawable = new GradientDrawable();
            gDrawable.SetShape(ShapeType.Rectangle);

            // The corner radius is half the shorter side: 100×60 gives 30, which makes a pill
            // shape, and equal sides give a circle.
            var cornerRadius = Math.Min(width, height);
            var bgcolor = Color.White;
            if (Background is ColorDrawable)
            {
                bgcolor = (Background as ColorDrawable).Color;
                gDrawable.SetColor(bgcolor);
            }
            gDrawable.SetCornerRadius(cornerRadius / 2);
            gDrawable.SetStroke(0, bgcolor);
            CornerRadius = (int)(cornerRadius / 2);
            Background = gDrawable;

            Elevation = 0;
            if (this.ForAddViews != null)
            {
                this.ForAddViews.CreateCircle(width, height);
            }
        }

        // 画像（上）＋タイトル（下）のボタン、urlImgPathがあればその画像に替える
        public void CreateBtnPicTitle(float width, float height, String title, int imgPath, string urlImgPath)
        {
            this.ClearBackgroundColor();
            this.SetTitle(title);
            this.Gravity = GravityFlags.Bottom | GravityFlags.CenterHorizontal;
            this.SetTitleFont(CommonTool.CommonConst.INTERVAL * 12 / 20, false);
            // Passing the current Left and Top keeps the position, since SetFrame applies them
            // only when positive.
            this.SetFrame(this.Left, this.Top, width, height);

            if (ForAddViews != null)
            {
                // 画像は重ねビューに置く
                MyImageView mImgBtn = new MyImageView(Controller);
                // The image spans the overlay's width, with a height capped by the button height.
                // The local resource shows first, and the URL picture, if any, replaces it
                // asynchronously.
                mImgBtn.SetFrame(0, 0, width, Math.Min(width, height));
                mImgBtn.SetImageFromFile(imgPath);
                AddSubview(mImgBtn);
                if (!string.IsNullOrEmpty(urlImgPath))
                {
                    BaseService.ShowUriPictureAsync(urlImgPath, mImgBtn, CommonTool.CommonConst.LOAD_TYPE_UIIMG);
                }
            }
            else
            {
                // 重ねビューがない場合、画像はタイトルの上に描く
                this.SetCompoundDrawablesWithIntrinsicBounds(0, imgPath, 0, 0);
                // Without an overlay, the resource becomes a top compound drawable, and the
                // downloaded picture is loaded onto the button itself with a different load type.
                if (!string.IsNullOrEmpty(urlImgPath))
                {
                    BaseService.ShowUriPictureAsync(urlImgPath, this, CommonTool.CommonConst.LOAD_TYPE_UIBTN);
                }
            }
        }

        // 左側の区切り線（セクションタブ用）
        public void SetLeftLine()
        {
            ColorDrawable line = new ColorDrawable(Color.LightGray);
            // The line is INTERVAL/20 wide but at least 1 px. Its bounds must be set because
            // SetCompoundDrawables draws a drawable at its own bounds.
            line.SetBounds(0, 0, Math.Max(1, (int)(CommonTool.CommonConst.INTERVAL / 20)), LayoutParameters.Height);
            this.SetCompoundDrawables(line, null, null, null);
        }

        public float GetRectPosition()
        {
            // Gives the bottom edge: the current Y plus the layout height.
            return LayoutParameters.Height + GetY();
        }

        internal void RotationButton(int iRandom)
        {
            // Rotation is in degrees; the overlay is turned by the same amount so its images stay
            // over the button.
            Rotation = iRandom;
            if (ForAddViews != null)
            {
                ForAddViews.Rotation = iRandom;
            }
        }
    }
}
