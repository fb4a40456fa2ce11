// Stand-in for the Android platform (Mono.Android): Android.Widget TextView, EditText, Button, CompoundButton, Switch.
// Text, hint, colours, size (kept in px as on a device) and the other settings are kept; nothing is measured or drawn.
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Text;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public class TextView : View
    {
        float textSize;
        float spacingAdd, spacingMult = 1;

        public TextView(Context context) : base(context) { textSize = TypedValue.ApplyDimension(ComplexUnitType.Sp, 14, Metrics); }

        DisplayMetrics Metrics => Context.Resources.DisplayMetrics;

        string text = "";
        public string Text { get => text; set => text = value ?? ""; }
        public string Hint { get; set; }
        public Color CurrentTextColor { get; private set; } = Color.Black;
        public Color CurrentHintTextColor { get; private set; } = Color.Gray;
        public GravityFlags Gravity { get; set; } = GravityFlags.Top | GravityFlags.Start;
        public InputTypes InputType { get; set; } = InputTypes.ClassText;
        public TextUtils.TruncateAt Ellipsize { get; set; }
        public Typeface Typeface { get; private set; } = Typeface.Default;
        public bool IsSingleLine { get; private set; }
        public int MinLines { get; private set; }
        public int MaxLines { get; private set; } = int.MaxValue;
        public bool AllCaps { get; private set; }
        /// <summary>
        /// A new TextPaint is built on each read, so changes to it are lost. Android's getPaint
        /// returns the view's own paint.
        /// </summary>
        public TextPaint Paint => new TextPaint { TextSize = textSize };
        /// <summary>
        /// Only the padding is used here. Android also adds the compound drawables and the padding
        /// between them and the text.
        /// </summary>
        public int CompoundPaddingLeft => PaddingLeft;
        public int CompoundPaddingRight => PaddingRight;
        public int CompoundPaddingTop => PaddingTop;
        public int CompoundPaddingBottom => PaddingBottom;
        readonly Drawable[] compound = new Drawable[4];

        // getTextSize は px、setTextSize は sp
        public float TextSize
        {
            get => textSize;
            set => SetTextSize(ComplexUnitType.Sp, value);
        }

        public virtual void SetTextSize(ComplexUnitType unit, float size) => textSize = TypedValue.ApplyDimension(unit, size, Metrics);

        // フォントの行の高さ (Roboto で文字の約 1.17 倍) に行間を足す
        public int LineHeight => (int)Math.Round(textSize * 1.17f * spacingMult + spacingAdd);

        public void SetText(Java.Lang.ICharSequence text, BufferType type) => Text = text?.ToString() ?? "";
        public void SetTextColor(Color color) => CurrentTextColor = color;
        public void SetHintTextColor(Color color) => CurrentHintTextColor = color;
        public void SetTypeface(Typeface tf, TypefaceStyle style) => Typeface = Typeface.Create(tf, style);
        public void SetSingleLine() => SetSingleLine(true);
        /// <summary>
        /// Only MaxLines changes here. Android's single line also sets the minimum to one line, and
        /// SetSingleLine(false) puts max lines back to unlimited, where this stub leaves them at 1.
        /// </summary>
        public void SetSingleLine(bool singleLine) { IsSingleLine = singleLine; if (singleLine) MaxLines = 1; }
        public void SetMinLines(int minLines) => MinLines = minLines;
        public void SetMaxLines(int maxLines) => MaxLines = maxLines;
        public void SetLines(int lines) => MinLines = MaxLines = lines;
        public int MinWidth { get; private set; }
        public int MaxWidth { get; private set; } = int.MaxValue;
        public void SetWidth(int pixels) => MinWidth = MaxWidth = pixels;
        public void SetLineSpacing(float add, float mult) { spacingAdd = add; spacingMult = mult; }
        public void SetAllCaps(bool allCaps) => AllCaps = allCaps;

        public void SetCompoundDrawables(Drawable left, Drawable top, Drawable right, Drawable bottom)
        {
            compound[0] = left; compound[1] = top; compound[2] = right; compound[3] = bottom;
        }

        public Drawable[] GetCompoundDrawables() => (Drawable[])compound.Clone();

        public void SetCompoundDrawablesWithIntrinsicBounds(int left, int top, int right, int bottom) =>
            SetCompoundDrawables(Drawable(left), Drawable(top), Drawable(right), Drawable(bottom));

        static Drawable Drawable(int id) => id == 0 ? null : ResourceDrawable(id)
            ?? throw new Android.Content.Res.Resources.NotFoundException("Resource ID #0x" + id.ToString("x"));

        public enum BufferType { Normal = 0, Spannable = 1, Editable = 2 }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context) { Clickable = Focusable = FocusableInTouchMode = true; }

        public int SelectionStart { get; private set; }

        public void SetSelection(int index)
        {
            // Android throws Java.Lang.IndexOutOfBoundsException here, not
            // IndexOutOfRangeException.
            if (index < 0 || index > Text.Length) throw new IndexOutOfRangeException("setSelection(" + index + ") out of bounds");
            SelectionStart = index;
        }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context) { Clickable = Focusable = true; }
    }

    public abstract class CompoundButton : Button
    {
        bool isChecked;

        protected CompoundButton(Context context) : base(context) { }

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        public bool Checked
        {
            get => isChecked;
            set
            {
                if (isChecked == value) return;
                isChecked = value;
                CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
            }
        }

        public void Toggle() => Checked = !Checked;

        // 押すと切り替わる (端末と同じく Click より先)
        public override bool PerformClick()
        {
            if (!Enabled) return false;
            Toggle();
            return base.PerformClick();
        }

        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(bool isChecked) { IsChecked = isChecked; }
            public bool IsChecked { get; }
        }
    }

    public class Switch : CompoundButton
    {
        public Switch(Context context) : base(context) { }
    }
}
