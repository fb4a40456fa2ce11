// Stand-in for the Android platform (Mono.Android): Android.Telephony.
namespace Android.Telephony
{
    public class TelephonyManager : Java.Lang.Object
    {
        internal TelephonyManager() { }
    }
}
