// Stand-in for the Android platform (Mono.Android): Android.Text (Html, InputTypes, TextUtils, layouts). Text is kept, never measured.
using System;
using System.Text.RegularExpressions;
using Android.Graphics;

namespace Android.Text
{
    [Flags]
    public enum InputTypes
    {
        Null = 0, ClassText = 1, ClassNumber = 2, ClassPhone = 3, ClassDatetime = 4,
        TextVariationEmailAddress = 32, TextVariationPassword = 128, NumberVariationPassword = 16,
    }

    public interface ISpanned : Java.Lang.ICharSequence { }

    public class SpannedString : Java.Lang.Object, ISpanned
    {
        readonly string text;
        public SpannedString(string text) { this.text = text ?? ""; }
        public char CharAt(int index) => text[index];
        public int Length() => text.Length;
        public override string ToString() => text;
    }

    public class Html : Java.Lang.Object
    {
        // タグを外した文字 (<br> と段落は改行、実体参照は文字に)
        public static ISpanned FromHtml(string source)
        {
            string s = Regex.Replace(source ?? "", @"\s+", " ");
            s = Regex.Replace(s, @"<br\s*/?>", "\n", RegexOptions.IgnoreCase);
            s = Regex.Replace(s, @"</(p|div|h[1-6])>", "\n\n", RegexOptions.IgnoreCase);
            s = Regex.Replace(s, @"<[^>]*>", "");
            // Trims the newlines that paragraphs leave at the ends; Android keeps them.
            return new SpannedString(System.Net.WebUtility.HtmlDecode(s).Trim('\n'));
        }
    }

    public class TextUtils : Java.Lang.Object
    {
        public sealed class TruncateAt : Java.Lang.Object
        {
            TruncateAt() { }
            public static TruncateAt End { get; } = new TruncateAt();
        }
    }

    public class TextPaint : Paint { }

    // 文字の配置は計らない: 行も大きさもない
    public abstract class Layout : Java.Lang.Object
    {
        public int LineCount => 0;
        public int Height => 0;
        public int Width { get; protected set; }
        public int GetLineForVertical(int vertical) => 0;
        public int GetLineStart(int line) => 0;
        public int GetLineEnd(int line) => 0;
        public float GetLineWidth(int line) => 0;

        public sealed class Alignment : Java.Lang.Object
        {
            Alignment() { }
            public static Alignment AlignNormal { get; } = new Alignment();
        }
    }

    public class StaticLayout : Layout
    {
        public StaticLayout(string source, TextPaint paint, int width, Alignment align, float spacingmult, float spacingadd, bool includepad)
        {
            // Keeps only the width; Android also lays out the text with the paint and spacing.
            Width = width;
        }
    }
}
