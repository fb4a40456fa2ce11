// Stand-in for the Android platform (Mono.Android): Android.Content.Context and ContextWrapper.
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content.PM;
using Android.Content.Res;

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        public const string InputMethodService = "input_method";
        public const string LocationService = "location";
        public const string NotificationService = "notification";

        static readonly Dictionary<string, object> services = new Dictionary<string, object>();

        public virtual string PackageName => AndroidHost.PackageName;
        public virtual PackageManager PackageManager { get; } = new PackageManager();
        public virtual Resources Resources => Resources.Instance;
        public virtual AssetManager Assets => AssetManager.Instance;
        public virtual ContentResolver ContentResolver => ContentResolver.Instance;

        public virtual Java.Lang.Object GetSystemService(string name)
        {
            lock (services)
            {
                if (!services.TryGetValue(name, out var s))
                {
                    switch (name)
                    {
                        case NotificationService: s = new NotificationManager(); break;
                        case LocationService: s = new Android.Locations.LocationManager(); break;
                        case InputMethodService: s = Activator.CreateInstance(typeof(Android.Views.InputMethods.InputMethodManager), true); break;
                        default: return null;
                    }
                    services[name] = s;
                }
                return (Java.Lang.Object)s;
            }
        }

        public virtual void StartActivity(Intent intent) => Activity.Start(null, intent, -1);
    }

    // file:// の Uri はそのファイルを開く
    public abstract class ContentResolver : Java.Lang.Object
    {
        internal static readonly ContentResolver Instance = new Resolver();

        public System.IO.Stream OpenInputStream(Android.Net.Uri uri)
        {
            // Any scheme other than file throws here, content included. Android also resolves
            // content and android.resource URIs through providers.
            if (uri.Scheme != "file") throw new System.IO.FileNotFoundException("No content provider: " + uri);
            return System.IO.File.OpenRead(uri.Path);
        }

        class Resolver : ContentResolver { }
    }

    public class ContextWrapper : Context { }

    public class ActivityNotFoundException : Exception
    {
        public ActivityNotFoundException() { }
        public ActivityNotFoundException(string message) : base(message) { }
    }
}
