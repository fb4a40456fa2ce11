// Stand-in for the Android platform (Mono.Android): Android.Widget ImageView and ImageButton. The image is kept
// (resource id, bitmap or drawable); a resource is decoded from AndroidHost.ResourcesDir only when it is read.
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;

namespace Android.Widget
{
    public class ImageView : View
    {
        Drawable drawable;

        public ImageView(Context context) : base(context) { }

        /// <summary>Not in the real API: the resource id last set with SetImageResource (0 when none), for the host.</summary>
        public int HostImageResource { get; private set; }

        public Drawable Drawable => drawable ?? (drawable = HostImageResource == 0 ? null : ResourceDrawable(HostImageResource));
        public ScaleType GetScaleType() => scaleType;
        public ColorFilter ColorFilter { get; private set; }
        ScaleType scaleType = ScaleType.FitCenter;

        // 見つからない id は端末と同じく何も表示しない
        public void SetImageResource(int resId) { HostImageResource = resId; drawable = null; }
        public void SetImageBitmap(Bitmap bm) => SetImageDrawable(bm == null ? null : new BitmapDrawable(Resources, bm));
        public void SetImageDrawable(Drawable d) { HostImageResource = 0; drawable = d; }
        public void SetScaleType(ScaleType scaleType) => this.scaleType = scaleType;
        public void SetColorFilter(Color color, PorterDuff.Mode mode) => ColorFilter = new PorterDuffColorFilter(color, mode);

        public sealed class ScaleType : Java.Lang.Object
        {
            readonly string name;
            ScaleType(string name) { this.name = name; }
            public override string ToString() => name;
            public static ScaleType FitCenter { get; } = new ScaleType("FIT_CENTER");
            public static ScaleType FitXy { get; } = new ScaleType("FIT_XY");
        }
    }

    public class ImageButton : ImageView
    {
        public ImageButton(Context context) : base(context) { Clickable = Focusable = true; }
    }
}
