// Stand-in for the Android platform (Mono.Android): Android.Util (DisplayMetrics, TypedValue).
using System;

namespace Android.Util
{
    public enum ComplexUnitType { Px = 0, Dip = 1, Sp = 2, Pt = 3, In = 4, Mm = 5 }

    public class DisplayMetrics : Java.Lang.Object
    {
        public int WidthPixels { get; set; }
        public int HeightPixels { get; set; }
        public float Density { get; set; }
        public float ScaledDensity { get; set; }
    }

    public static class TypedValue
    {
        public static float ApplyDimension(ComplexUnitType unit, float value, DisplayMetrics metrics)
        {
            switch (unit)
            {
                case ComplexUnitType.Dip: return value * metrics.Density;
                case ComplexUnitType.Sp: return value * metrics.ScaledDensity;
                // Points, inches and millimetres use Density × 160 here in place of the screen's
                // true xdpi, which Android uses.
                case ComplexUnitType.Pt: return value * metrics.Density * 160f / 72f;
                case ComplexUnitType.In: return value * metrics.Density * 160f;
                case ComplexUnitType.Mm: return value * metrics.Density * 160f / 25.4f;
                default: return value;
            }
        }
    }
}
