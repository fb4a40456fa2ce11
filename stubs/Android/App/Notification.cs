// Stand-in for the Android platform (Mono.Android): notifications. NotificationManager.Notify records
// "notification <title>: <text>".
using Android.Content;

namespace Android.App
{
    public class Notification : Java.Lang.Object
    {
        internal string Title, Text;

        public Notification() { }
    }

    public enum NotificationImportance { Default = 3 }

    public sealed class NotificationChannel : Java.Lang.Object
    {
        public NotificationChannel(string id, string name, NotificationImportance importance) { }

        public string Description { get; set; }
    }

    public class NotificationManager : Java.Lang.Object
    {
        internal NotificationManager() { }

        /// <summary>
        /// This method is empty, so the channel's name, importance and Description are not kept.
        /// Android registers the channel with the system.
        /// </summary>
        public void CreateNotificationChannel(NotificationChannel channel) { }

        public void Notify(int id, Notification notification) =>
            AndroidHost.Record("notification " + notification.Title + ": " + notification.Text);
    }

    [System.Flags]
    public enum PendingIntentFlags { OneShot = 0x40000000 }

    public sealed class PendingIntent : Java.Lang.Object
    {
        PendingIntent() { }

        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new PendingIntent();
    }
}
