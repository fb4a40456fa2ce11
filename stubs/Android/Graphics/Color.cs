// Stand-in for the Android platform (Mono.Android): Android.Graphics.Color, a real ARGB value.
using System;
using System.Globalization;

namespace Android.Graphics
{
    public struct Color
    {
        readonly int argb;

        public Color(int argb) { this.argb = argb; }
        public Color(int r, int g, int b) : this(r, g, b, 255) { }
        public Color(int r, int g, int b, int a) { argb = (a & 0xFF) << 24 | (r & 0xFF) << 16 | (g & 0xFF) << 8 | (b & 0xFF); }

        public byte A => (byte)(argb >> 24);
        public byte R => (byte)(argb >> 16);
        public byte G => (byte)(argb >> 8);
        public byte B => (byte)argb;
        public int ToArgb() => argb;

        public static implicit operator int(Color c) => c.argb;
        public static bool operator ==(Color a, Color b) => a.argb == b.argb;
        public static bool operator !=(Color a, Color b) => a.argb != b.argb;
        public override bool Equals(object o) => o is Color c && c.argb == argb;
        public override int GetHashCode() => argb;
        public override string ToString() => "#" + argb.ToString("X8");

        public static Color Argb(int alpha, int red, int green, int blue) => new Color(red, green, blue, alpha);
        public static Color Rgb(int red, int green, int blue) => new Color(red, green, blue);
        public static int GetAlphaComponent(int color) => (color >> 24) & 0xFF;
        public static int GetRedComponent(int color) => (color >> 16) & 0xFF;
        public static int GetGreenComponent(int color) => (color >> 8) & 0xFF;
        public static int GetBlueComponent(int color) => color & 0xFF;

        // #RRGGBB, #AARRGGBB or a colour name, as android.graphics.Color.parseColor
        public static Color ParseColor(string colorString)
        {
            if (colorString != null && colorString.StartsWith("#") && (colorString.Length == 7 || colorString.Length == 9)
                && uint.TryParse(colorString.Substring(1), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out uint v))
                return new Color((int)(colorString.Length == 7 ? v | 0xFF000000 : v));
            // A name is looked up among this stub's static colour properties, case ignored, so it
            // disagrees with Android's parseColor: Android also knows magenta, grey, lime, navy
            // and others, rejects orange, brown, lightpink and lightcyan, which resolve here, and
            // gives its own values for green (#FF00FF00), gray, darkgray and lightgray rather than
            // the .NET ones below.
            var p = colorString == null ? null : typeof(Color).GetProperty(colorString, System.Reflection.BindingFlags.Public
                | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.IgnoreCase);
            if (p != null) return (Color)p.GetValue(null);
            throw new ArgumentException("Unknown color");
        }

        // android.graphics.Color の定数と .NET 名前付きの色 (Xamarin の Color と同じ値)
        public static Color Black => new Color(unchecked((int)0xFF000000));
        public static Color White => new Color(unchecked((int)0xFFFFFFFF));
        public static Color Gray => new Color(unchecked((int)0xFF808080));
        public static Color DarkGray => new Color(unchecked((int)0xFFA9A9A9));
        public static Color LightGray => new Color(unchecked((int)0xFFD3D3D3));
        public static Color Red => new Color(unchecked((int)0xFFFF0000));
        public static Color Green => new Color(unchecked((int)0xFF008000));
        public static Color Blue => new Color(unchecked((int)0xFF0000FF));
        public static Color Yellow => new Color(unchecked((int)0xFFFFFF00));
        public static Color Cyan => new Color(unchecked((int)0xFF00FFFF));
        public static Color Brown => new Color(unchecked((int)0xFFA52A2A));
        public static Color Purple => new Color(unchecked((int)0xFF800080));
        public static Color Orange => new Color(unchecked((int)0xFFFFA500));
        public static Color LightPink => new Color(unchecked((int)0xFFFFB6C1));
        public static Color LightCyan => new Color(unchecked((int)0xFFE0FFFF));
    }
}
