// Stand-in for the Android platform (Mono.Android): Android.Graphics.Drawables. Plain state, nothing is drawn.
using Android.Content.Res;

namespace Android.Graphics.Drawables
{
    public enum ShapeType { Rectangle = 0, Oval = 1, Line = 2, Ring = 3 }

    public abstract class Drawable : Java.Lang.Object
    {
        public int Alpha { get; set; } = 255;
        public Rect Bounds { get; private set; } = new Rect();

        public virtual void SetAlpha(int alpha) => Alpha = alpha;
        public void SetBounds(int left, int top, int right, int bottom) => Bounds = new Rect(left, top, right, bottom);
    }

    public class ColorDrawable : Drawable
    {
        public ColorDrawable() { }
        public ColorDrawable(Color color) { Color = color; }

        Color baseColor;
        // 端末と同じく透明度は色の A に掛かる
        public Color Color
        {
            get => new Color(baseColor.R, baseColor.G, baseColor.B, baseColor.A * Alpha / 255);
            set { baseColor = value; Alpha = 255; }
        }
    }

    public class GradientDrawable : Drawable
    {
        public ShapeType Shape { get; private set; }
        public float CornerRadius { get; private set; }
        public int StrokeWidth { get; private set; }
        public Color StrokeColor { get; private set; }
        public Color Color { get; private set; }

        public void SetShape(ShapeType shape) => Shape = shape;
        public void SetCornerRadius(float radius) => CornerRadius = radius;
        public void SetStroke(int width, Color color) { StrokeWidth = width; StrokeColor = color; }
        public void SetColor(int argb) => Color = new Color(argb);
    }

    public class BitmapDrawable : Drawable
    {
        Bitmap bitmap;
        readonly string file;

        /// <summary>
        /// The Resources argument is ignored here, while Android uses it to set the drawable's
        /// target density.
        /// </summary>
        public BitmapDrawable(Resources res, Bitmap bitmap) { this.bitmap = bitmap; }
        internal BitmapDrawable(string file) { this.file = file; }
        public Bitmap Bitmap => bitmap ?? (file == null ? null : bitmap = BitmapFactory.DecodeFile(file));
    }
}
