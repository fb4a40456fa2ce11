// Stand-in for the Android platform (Mono.Android): Android.Provider (MediaStore, Settings.Secure; Telephony is only imported).
namespace Android.Provider
{
    public sealed class MediaStore : Java.Lang.Object
    {
        public const string ActionImageCapture = "android.media.action.IMAGE_CAPTURE";
    }

    public sealed class Settings : Java.Lang.Object
    {
        public sealed class Secure : Java.Lang.Object
        {
            public const string AndroidId = "android_id";

            // 端末ID: ホスト名から作る 16 桁の16進 (同じ機械では同じ値)
            public static string GetString(Android.Content.ContentResolver resolver, string name)
            {
                // Only android_id is answered here, and every other name gives null, while Android
                // returns the stored setting.
                if (name != AndroidId) return null;
                using (var md5 = System.Security.Cryptography.MD5.Create())
                {
                    var hash = md5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(System.Environment.MachineName));
                    return System.BitConverter.ToString(hash, 0, 8).Replace("-", "").ToLowerInvariant();
                }
            }
        }
    }

    // using static のための型 (アプリは何も呼ばない)
    public sealed class Telephony : Java.Lang.Object { Telephony() { } }
}
