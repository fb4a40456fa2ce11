// Stand-in for the Android platform (Mono.Android): Android.Manifest, and the namespaces the app imports
// without using anything from them (Android.Bluetooth, Android.Service.QuickSettings, Java.Net, Java.Security,
// Java.Util.Concurrent.Atomic, Java.Interop): one real type each, so that the using compiles.
namespace Android
{
    public sealed class Manifest : Java.Lang.Object
    {
        public sealed class Permission : Java.Lang.Object
        {
            public const string AccessFineLocation = "android.permission.ACCESS_FINE_LOCATION";
            public const string RecordAudio = "android.permission.RECORD_AUDIO";
        }
    }
}

namespace Android.Bluetooth
{
    public sealed class BluetoothAdapter : Java.Lang.Object { BluetoothAdapter() { } }
}

namespace Android.Service.QuickSettings
{
    public class TileService : Java.Lang.Object { }
}

namespace Java.Net
{
    public sealed class URL : Java.Lang.Object { URL() { } }
}

namespace Java.Security
{
    public abstract class MessageDigest : Java.Lang.Object { }
}

namespace Java.Util.Concurrent.Atomic
{
    public class AtomicBoolean : Java.Lang.Object { }
}

namespace Java.Interop
{
    public static class JavaObjectExtensions { }
}
