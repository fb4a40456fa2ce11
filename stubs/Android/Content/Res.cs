// Stand-in for the Android platform (Mono.Android): Android.Content.Res (Resources, Configuration, AssetManager).
using System;
using System.IO;
using Android.App;
using Android.Util;

namespace Android.Content.Res
{
    [Flags]
    public enum ScreenLayout { SizeNormal = 2, SizeMask = 15 }

    public class Configuration : Java.Lang.Object
    {
        public ScreenLayout ScreenLayout { get; set; } = ScreenLayout.SizeNormal;
    }

    // アプリのアセット（AndroidHost.AssetsDir のファイル）
    public class AssetManager : Java.Lang.Object
    {
        internal static readonly AssetManager Instance = new AssetManager();

        public Stream Open(string fileName) => File.OpenRead(Path.Combine(AndroidHost.AssetsDir, fileName));
    }

    public class Resources : Java.Lang.Object
    {
        internal static readonly Resources Instance = new Resources();

        // 端末の dimen (android パッケージ): status_bar_height 24dp, navigation_bar_height 48dp
        const int StatusBarHeightId = 0x01050000, NavigationBarHeightId = 0x01050001;

        public Configuration Configuration { get; } = new Configuration();

        public DisplayMetrics DisplayMetrics => new DisplayMetrics
        {
            WidthPixels = AndroidHost.ScreenWidth, HeightPixels = AndroidHost.ScreenHeight,
            Density = AndroidHost.Density, ScaledDensity = AndroidHost.Density,
        };

        public int GetIdentifier(string name, string defType, string defPackage)
        {
            if (defPackage == "android" && defType == "dimen")
                return name == "status_bar_height" ? StatusBarHeightId : name == "navigation_bar_height" ? NavigationBarHeightId : 0;
            return AndroidHost.ResourceId(defType, name);
        }

        /// <summary>
        /// Only the two system dimens are known here, at a fixed 24 and 48 dp rounded to pixels (at
        /// Density 2: 48 and 96); other ids throw. Android reads any dimen resource.
        /// </summary>
        public int GetDimensionPixelSize(int id)
        {
            if (id == StatusBarHeightId) return (int)(24 * AndroidHost.Density + 0.5f);
            if (id == NavigationBarHeightId) return (int)(48 * AndroidHost.Density + 0.5f);
            throw new NotFoundException("Resource ID #0x" + id.ToString("x"));
        }

        // Resources/values/*.xml の <color name="...">#RRGGBB / #AARRGGBB</color>
        public int GetColor(int id)
        {
            string name = AndroidHost.ResourceName("color", id);
            string dir = Path.Combine(AndroidHost.ResourcesDir, "values");
            if (name != null && Directory.Exists(dir))
                foreach (var file in Directory.GetFiles(dir, "*.xml"))
                {
                    var doc = new System.Xml.XmlDocument();
                    doc.Load(file);
                    var node = doc.SelectSingleNode("/resources/color[@name='" + name + "']");
                    if (node == null) continue;
                    string v = node.InnerText.Trim().TrimStart('#');
                    uint argb = Convert.ToUInt32(v, 16);
                    return (int)(v.Length == 6 ? argb | 0xFF000000 : argb);
                }
            throw new NotFoundException("Resource ID #0x" + id.ToString("x"));
        }

        public class NotFoundException : Exception
        {
            public NotFoundException(string message) : base(message) { }
        }
    }
}
