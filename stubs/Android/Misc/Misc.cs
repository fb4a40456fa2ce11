// Stand-in for the Android platform (Mono.Android): Android.Manifest.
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
