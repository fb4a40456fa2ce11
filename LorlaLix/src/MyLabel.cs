/*
 * Extends TextView into a label with frame, border, circle, font and line-count helpers, plus an
 * optional step that shrinks the text. When built with a parent view, it creates a MyView
 * container attached to that parent, which takes its background colour and any added children.
 * AddLeftImageForLabel and AddRightImageForLabel place an icon and an inner label in that
 * container, and from then on SetText and the font setters go to the inner label.
 * SetRectForAutoHeight estimates a height from a character count. ResizeText measures with
 * StaticLayout and steps the size down on the next changed layout after SetNeedsResize(true).
 */
using System;
using Android.Widget;
using Android.Util;
using Android.Graphics;
using Android.Views;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Content;
using Android.Text;
using System.Text;

namespace LorlaLix
{
	public class MyLabel : TextView
	{
        public object objData;
        private BaseController Controller { get; set; }

        private MyView ForAddViews { get; set; }

        private View ForParentView { get; set; }

        /// <summary>
        /// Inner label made by AddLeftImageForLabel or AddRightImageForLabel. When set, it receives
        /// text and font changes instead of this label.
        /// </summary>
        private MyLabel lblText { get; set; }

        /// <summary>
        /// Shrink state. _textSize is the size captured by SetTextSize and stays 0 until then,
        /// which makes ResizeText return early. _maxTextSize of 0 means no upper cap, and
        /// _minTextSize is the floor the shrink loop stops at.
        /// </summary>
        bool _needsResize;
        float _maxTextSize = 0;
        float _minTextSize = 20;
        float _textSize;
        const string Ellipsis = "...";
        float _spacingMult = 1;
        float _spacingAdd = 0;
        bool _addEllipsis = true;

        public MyLabel(BaseController controller) : base(controller)
        {
            this.Controller = controller;
            this.SetTextColor(Android.Graphics.Color.Black);
            this.SetHintTextColor(Android.Graphics.Color.Black);
            SetSingleLine();
            this.SetTextFontSize(CommonTool.CommonConst.INTERVAL * 15 / 20);
            this.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            this.Gravity = GravityFlags.Left | GravityFlags.CenterVertical;
        }

		public MyLabel(BaseController controller, string text) : base(controller)
		{
			this.Controller = controller;
            this.Text = text;
			this.SetTextColor(Android.Graphics.Color.Black);
			this.SetHintTextColor(Android.Graphics.Color.Black);
			SetSingleLine();
            this.SetTextFontSize(CommonTool.CommonConst.INTERVAL * 15 / 20);
            this.Gravity = GravityFlags.Left | GravityFlags.CenterVertical;
            this.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
		}

        /// <summary>
        /// Unlike the other constructors, this one sets no font size. The container starts at this
        /// label's current Left, Top and WrapContent values, takes over any solid background
        /// colour, and is attached according to the parent's type. Other parent types leave it
        /// detached.
        /// </summary>
        public MyLabel(BaseController controller, View view) : base(controller)
        {
            this.Controller = controller;
            this.ForParentView = view;
            this.SetTextColor(Android.Graphics.Color.Black);
			this.SetHintTextColor(Android.Graphics.Color.Black);
			SetSingleLine();
            this.Gravity = GravityFlags.Left | GravityFlags.CenterVertical;
            this.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            if (ForAddViews == null)
            {
                ForAddViews = new MyView(Controller);
                ForAddViews.SetFrame(this.Left, this.Top, this.LayoutParameters.Width, this.LayoutParameters.Height);
                var bkg = this.Background;
                if (bkg is ColorDrawable)
                {
                    var bgcolor = (bkg as ColorDrawable).Color;
                    ForAddViews.SetBackgroundColor(bgcolor);
                }
                this.ClearBackgroundColor();
                if (ForParentView is MyScrollView)
                {
                    ((MyScrollView)ForParentView).AddSubview(ForAddViews);
                }
                else if (ForParentView is MyView)
                {
                    ((MyView)ForParentView).AddSubview(ForAddViews);
                }
                else if (ForParentView is RelativeLayout)
                {
                    ((RelativeLayout)ForParentView).AddView(ForAddViews);
                }
                else if (ForParentView is MyButton)
                {
                    ((MyButton)ForParentView).AddSubview(ForAddViews);
                }
            }
        }

        public void SetText(String text)
        {
            if (lblText != null)
            {
                lblText.Text = text;
            }
            else
            {
                this.Text = text;
            }
        }

        public void AddSubview(View child)
        {
            if (this.ForAddViews != null)
            {
                this.ForAddViews.AddSubview(child);
            }
        }

        /// <summary>
        /// Once a container exists, background colours go to it, and this view keeps the
        /// transparent background set by ClearBackgroundColor.
        /// </summary>
        public override void SetBackgroundColor(Android.Graphics.Color color)
        {
            if (this.ForAddViews != null)
            {
                this.ForAddViews.SetBackgroundColor(color);
            }
            else
            {
                base.SetBackgroundColor(color);
            }
        }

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
            // Non-positive values leave the container's position and size untouched. This label's
            // own layout width and height are always written, so -1 and -2 act as MatchParent and
            // WrapContent for the label only.
            if (this.ForAddViews != null)
            {
                if (left > 0)
                {

                    this.ForAddViews.SetX(left);
                }
                if (top > 0)
                {
                    this.ForAddViews.SetY(top);
                }
                if (width > 0)
                {
                    this.ForAddViews.LayoutParameters.Width = (int)width;
                }
                if (height > 0)
                {
                    this.ForAddViews.LayoutParameters.Height = (int)height;
                }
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

        public void SetTextAlignment(GravityFlags flg)
        {
            this.Gravity = flg;
        }

        public string GetText()
        {
            return Text;
        }

        public void AddLeftImageForLabel(Int32 img, float interval, float width, string text)
        {
            MyImageView img1 = new MyImageView(Controller);
            // The icon is a width-by-width square centred vertically: on a 60-high label a 40-wide
            // icon sits at y = 10. The inner label starts after the icon plus the interval, at 40
            // + 10 = 50, and on a 300-wide label takes the remaining 250.
            img1.SetFrame(0.0f, (LayoutParameters.Height - width) / 2, width, width);
            img1.SetImageFromFile(img);
            lblText = new MyLabel(Controller);
            lblText.Text = text;
            lblText.SetFrame(width + interval, 0.0f, LayoutParameters.Width - (width + interval), this.LayoutParameters.Height);
            // Both views go to the container, so nothing appears unless the label was built with a
            // parent view. Calling again replaces lblText.
            AddSubview(lblText);
            AddSubview(img1);
        }

        public void AddRightImageForLabel(Int32 img, float interval, float width, string text)
        {
            MyImageView img1 = new MyImageView(Controller);
            // The icon sits flush with the right edge. The right-aligned inner label fills the
            // width to its left, less the interval.
            img1.SetFrame(LayoutParameters.Width - width, (LayoutParameters.Height - width) / 2, width, width);
            img1.SetImageFromFile(img);
            lblText = new MyLabel(Controller);
            lblText.Text = text;
            lblText.SetFrame(0.0f, 0.0f, LayoutParameters.Width - (width + interval), this.LayoutParameters.Height);
            lblText.SetTextAlignment(GravityFlags.Right | GravityFlags.CenterVertical);
            AddSubview(lblText);
            AddSubview(img1);
        }

        public void ChangeImageForLabel(Int32 img)
        {
            if (this.ForAddViews != null)
            {
                // Every MyImageView in the container gets the new image, not just the first.
                for (int i = 0; i < this.ForAddViews.ChildCount; i++)
                {
                    View ctl = this.ForAddViews.GetChildAt(i);
                    if (ctl is MyImageView)
                    {
                        ((MyImageView)ctl).SetImageFromFile(img);
                    }
                }

            }
        }

        public void ClearBackgroundColor()
        {
            Drawable bkg = null;
            // Creates a ColorDrawable when there is no background so the alpha can still be set to
            // 0. The container is cleared as well.
            if (Background == null)
            {
                bkg = new ColorDrawable();
            }
            else
            {
                bkg = Background;
            }
            bkg.SetAlpha(0);
            Background = bkg;
            if (this.ForAddViews != null)
            {
                this.ForAddViews.ClearBackgroundColor();
            }
        }

        public void SetFrameWidth(Int32 width)
        {
            this.SetFrame(this.Left, this.Top, width, this.LayoutParameters.Height);
            // After resizing, the label passes itself to its current parent's AddSubview. The
            // parent type is checked in the order MyView, MyButton, MyScrollView, and any other
            // parent is left alone.
            if (this.Parent is MyView)
            {
                ((MyView)Parent).AddSubview(this);
            }
            else if (this.Parent is MyButton)
            {
                ((MyButton)Parent).AddSubview(this);
            }
            else if (this.Parent is MyScrollView)
            {
                ((MyScrollView)Parent).AddSubview(this);
            }
        }

        public void SetBorderInfo(float width, Android.Graphics.Color color, float cornerRadius = 0)
        {
            GradientDrawable gDrawable = new GradientDrawable();
            gDrawable.SetShape(ShapeType.Rectangle);
            gDrawable.SetCornerRadius(cornerRadius);
            gDrawable.SetStroke((int)width, color);
            // The fill is copied only from a plain ColorDrawable, so a label whose background is
            // already a gradient gets no fill.
            if (Background is ColorDrawable)
            {
                var bgcolor = (Background as ColorDrawable).Color;
                gDrawable.SetColor(bgcolor);
            }
            Background = gDrawable;
            Elevation = 0;
        }

        public void CreateCircle(float width, float height)
        {
            var gDrawable = new GradientDrawable();
            gDrawable.SetShape(ShapeType.Rectangle);

            // The radius is half the shorter side: 100 by 60 gives 30, so the short ends become
            // semicircles.
            var cornerRadius = Math.Min(width, height);
            gDrawable.SetCornerRadius(cornerRadius / 2);
            gDrawable.SetStroke(0, Android.Graphics.Color.White);
            if (Background is ColorDrawable)
            {
                var bgcolor = (Background as ColorDrawable).Color;
                gDrawable.SetColor(bgcolor);
            }
            Background = gDrawable;

            Elevation = 0;
        }

        public void SetMultiLines()
        {
            SetSingleLine(false);
            SetMinLines(1);
            // Allows wrapping from 1 up to 100 lines.
            SetMaxLines(100);
        }

        public void SetTextFontSize(float size)
        {
            // The size goes through CommonFunction.ConvertPx2Dp before it is assigned. The
            // typeface is reset to normal, which undoes an earlier bold setting.
            size = CommonFunction.ConvertPx2Dp(Controller, size);
            if (lblText != null)
            {
                this.lblText.TextSize = size;
                this.lblText.SetTypeface(null, TypefaceStyle.Normal);
            }
            else
            {
                this.TextSize = size;
                SetTypeface(null, TypefaceStyle.Normal);
            }
        }

        public void SetTextFontSizeBold(float size)
        {
            // Uses the same conversion and target choice as SetTextFontSize, but with a bold
            // typeface.
            size = CommonFunction.ConvertPx2Dp(Controller, size);
            if (lblText != null)
            {
                this.lblText.SetTypeface(null, TypefaceStyle.Bold);
                this.lblText.TextSize = size;
            }
            else
            {
                this.SetTypeface(null, TypefaceStyle.Bold);
                this.TextSize = size;
            }
        }

        public void SetRectForAutoHeight(float x, float y, float width)
        {
            // With no text the height is -1, the MatchParent value. Otherwise it is the estimated
            // line count times LineHeight plus a gap of INTERVAL*5/20 per line. Any remaining
            // overflow is cut with an ending ellipsis.
            if (string.IsNullOrEmpty(Text))
            {
                this.SetFrame(x, y, width, -1);
            }
            else
            {
                var linesMax = getLineCount(Text, width);
                this.SetFrame(x, y, width, (LineHeight + CommonTool.CommonConst.INTERVAL * 5 / 20) * linesMax);
            }
            this.Ellipsize = global::Android.Text.TextUtils.TruncateAt.End;
        }

        /// <summary>
        /// Estimates wrapped lines without measuring glyphs. Each '\n'-separated part counts
        /// one-byte characters as half a full-width character and others as a whole one, and needs
        /// about count * TextSize / width lines, rounded up. For "ab中" with TextSize 30 and width
        /// 50: units 1+1+2 = 4, count 2, and 60/50 leaves a remainder, so 2 lines. An empty part
        /// adds 0 lines.
        /// </summary>
        private int getLineCount(string text, float width)
        {
            int linesMax = 0;
            string[] strs = text.Split('\n');
            //先計算\n換行符號
            for (int i = 0; i < strs.Length; i++)
            {
                int oneSize = 0;
                string str = strs[i];
                //一行中文字算幾個字
                for (int j = 0; j < str.Length; j++)
                {
                    // A surrogate pair is tested as one two-char string, and j skips its second
                    // half, so the pair counts as a single wide character.
                    if (isOneByteChar(char.IsSurrogatePair(str, j) ? str.Substring(j++, 2) : str.Substring(j, 1)))
                    {
                        oneSize++;
                    }
                    else
                    {
                        oneSize += 2;
                    }
                }
                // Halves the units, rounding up: 5 units become 3 characters.
                oneSize = (oneSize % 2 == 0) ? (oneSize / 2) : (oneSize / 2 + 1);

                // The remainder is cast to int before the zero test, so a remainder below 1 counts
                // as an exact fit and adds no extra line.
                int lines = ((int)(oneSize * TextSize % width) == 0) ? (int)(oneSize * TextSize / width) : (int)(((oneSize * TextSize) / width) + 1);
                linesMax += lines;
            }

            return linesMax;
        }

        /// <summary>
        /// 判斷這個字串是否是半型字母，是的話回傳true
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private bool isOneByteChar(string str)
        {
            // Returns true only when the UTF-8 byte count equals the char count, so every char is
            // ASCII. The encoder is built to throw on invalid input such as a lone surrogate.
            UTF8Encoding f8 = new UTF8Encoding(false, true);
            int byteCount = f8.GetByteCount(str);
            if (byteCount == str.Length)
            {
                return true;
            }
            return false;
        }

        public float GetRectHeight()
        {
            return LayoutParameters.Height;
        }

        public float GetRectPosition()
        {
            return GetRectHeight() + this.GetY();
        }

        public void SetNeedsResize(bool isResize)
        {
            _needsResize = isResize;
        }

        public override void SetTextSize(ComplexUnitType unitType, float size)
        {
            base.SetTextSize(unitType, size);
            // Each explicit size change records the new size for ResizeText. It also resets the
            // floor to 13 converted through CommonFunction.ConvertDp2Px.
            _minTextSize = CommonFunction.ConvertDp2Px(Controller, 13);
            _textSize = this.TextSize;
        }

        protected override void OnLayout(bool changed, int left, int top, int right, int bottom)
        {
            // Shrinking runs only on a layout whose bounds changed while the flag is set. The
            // limits are the bounds minus the compound padding on each side.
            if (changed && _needsResize)
            {
                var widthLimit = right - left - this.CompoundPaddingLeft - this.CompoundPaddingRight;
                var heightLimit = bottom - top - this.CompoundPaddingBottom - this.CompoundPaddingTop;
                ResizeText(widthLimit, heightLimit);
            }
            base.OnLayout(changed, left, top, right, bottom);
        }

        public void ResizeText(int width, int height)
        {
            var text = this.Text;
            // Do not resize if the view does not have dimensions or if
            // there is no text
            if (string.IsNullOrEmpty(text) || height <= 0 || width <= 0 || _textSize == 0)
                return;

            var textPaint = this.Paint;
            var oldTextSize = textPaint.TextSize;
            // Starts from the recorded size, capped by _maxTextSize when that is positive.
            var targetTextSize = _maxTextSize > 0 ? Math.Min(_textSize, _maxTextSize) : _textSize;
            var textHeight = GetTextHeight(text, textPaint, width, targetTextSize);
            var textWidth = GetTextWidth(text, textPaint, width, targetTextSize);
            // Until we either fit within our TextView
            // or we have reached our minimum text size,
            // incrementally try smaller sizes
            while (textHeight >= height && textWidth >= width && targetTextSize > _minTextSize)
            {
                // Steps down 2 pixels at a time, clamped to the floor: from 31 with a floor of 26
                // it tries 29, 27, then 26 and stops. The loop also ends as soon as either the
                // height or the width fits.
                targetTextSize = Math.Max(targetTextSize - 2, _minTextSize);
                textHeight = GetTextHeight(text, textPaint, width, targetTextSize);
                textWidth = GetTextWidth(text, textPaint, width, targetTextSize);
            }

            // If we had reached our minimum text size and still don't fit, append an ellipsis
            if (_addEllipsis && targetTextSize == _minTextSize && textHeight > height)
            {
                // Draw using a static layout
                var layout = new StaticLayout(text, textPaint, width, Android.Text.Layout.Alignment.AlignNormal, _spacingMult, _spacingAdd, false);
                // Check that we have a least one line of rendered text
                if (layout.LineCount > 0)
                {
                    // Since the line at the specific vertical position would be cut off,
                    // we must trim up to the previous line
                    var lastLine = layout.GetLineForVertical(height) - 1;
                    // If the text would not even fit on a single line, clear it
                    if (lastLine < 0)
                        this.Text = "";
                    // Otherwise, trim to the previous line and add an ellipsis
                    else
                    {
                        // Characters are cut from the end of the last whole line until its width
                        // plus the ellipsis fits within width. The kept text then runs from the
                        // start up to that point.
                        var start = layout.GetLineStart(lastLine);
                        var end = layout.GetLineEnd(lastLine);
                        var lineWidth = layout.GetLineWidth(lastLine);
                        var ellipseWidth = textPaint.MeasureText(Ellipsis);

                        // Trim characters off until we have enough room to draw the ellipsis
                        while (width < (lineWidth + ellipseWidth))
                        {
                            // end is decremented before measuring, so each pass measures the line
                            // one character shorter.
                            lineWidth = textPaint.MeasureText(text.Substring(start, (--end + 1) - start));
                        }
                        this.Text = text.Substring(0, end) + Ellipsis;
                    }
                }
            }

            // Some devices try to auto adjust line spacing, so force default line spacing
            // and invalidate the layout as a side effect
            textPaint.TextSize = targetTextSize;
            this.SetLineSpacing(_spacingAdd, _spacingMult);

            // Reset force resize flag
            _needsResize = false;
        }

        // Set the text size of the text paint object
        // and use a static layout to render text off screen before measuring
        private int GetTextHeight(string source, TextPaint paint, int width, float textSize)
        {
            // Update the text paint object
            paint.TextSize = textSize;
            // Measure using a static layout
            var layout = new StaticLayout(source, paint, width, Android.Text.Layout.Alignment.AlignNormal, _spacingMult, _spacingAdd, true);
            // The includepad argument is true here but false in the ellipsis layout, so the
            // measured height includes font padding.
            return layout.Height;
        }
        private int GetTextWidth(string source, TextPaint paint, int width, float textSize)
        {
            paint.TextSize = textSize;
            var layout = new StaticLayout(source, paint, width, Android.Text.Layout.Alignment.AlignNormal, _spacingMult, _spacingAdd, true);
            return layout.Width;
        }
    }
}
