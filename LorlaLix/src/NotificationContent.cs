/*
 * Records incoming notifications and, on Android 8.0 and later, also shows them in the status bar.
 * PushNotificationContent uses Common.ListNotification as the in-memory list: it loads the list
 * from the notification JSON file if it is still null, skips an entity whose requestId is already
 * present, appends the entity to the file, posts a system notification that opens
 * StartViewController, and then adds the entity to the list. GetCountNotification counts unread
 * entries in that same shared list and returns 0 while it is null. Any exception in the push path
 * is swallowed, and if it happens before the final Add the list stays unchanged.
 */
using System;
using System.Collections.Generic;
using FileSystem;
using CommonTool;
using Android.App;
using Android.OS;
using Android.Support.V4.App;
using Android.Content;

namespace LorlaLix
{
    [Android.Runtime.Register("NotificationContent")]
    public class NotificationContent
    {
        public static void PushNotificationContent(NotificationEntity entity, BaseController controller)
        {
            try
            {
                // バッジ数取得用のため毎回リストを更新する。
                if (Common.ListNotification == null)
                {
                    // Runs only while the list is null; once loaded, this method uses the
                    // in-memory list and does not read the file again.
                    var contentList = FileSystemForNotification.ReadJsonForNotification(CommonFileNameConst.JSON_PATH_NOTIFICATION);
                    if (contentList != null)
                    {
                        Common.ListNotification = contentList.Rireki;
                    }
                }
                // 重複チェック。
                if (Common.ListNotification != null)
                {
                    foreach (NotificationEntity item in Common.ListNotification)
                    {
                        // A repeated requestId returns before anything is written or shown, so
                        // each request gives at most one stored entry and one notification.
                        if (item.requestId.Equals(entity.requestId))
                        {
                            return;
                        }
                    }
                }

                // Written before the notification is built, so the entry is stored even if a later
                // step throws.
                FileSystemForNotification.WriteJsonForNotification(CommonFileNameConst.JSON_PATH_NOTIFICATION, entity);

                // Oreo
                if (Build.VERSION.SdkInt >= BuildVersionCodes.O)
                {
                    var notificationManager = (NotificationManager)controller.GetSystemService(Context.NotificationService);
                    Notification notification = new Notification();
                    // Notify with a fixed ID replaces the previous notification in the status bar
                    // rather than adding another.
                    int notificationID = 234;
                    var id = "dushubao_channel_1";
                    var name = "dushubao_channel";
                    var description = "this is a dushubao channel";
                    var importance = NotificationImportance.Default;
                    var notificationChannel = new NotificationChannel(id, name, importance) { Description = description };
                    // Creating a channel whose id already exists does not make a duplicate, so
                    // doing this on every push is fine.
                    notificationManager.CreateNotificationChannel(notificationChannel); // チャンネル確保

                    var intent = new Intent(controller, typeof(StartViewController));
                    // ClearTop brings an existing StartViewController to the front and closes
                    // activities above it instead of stacking a new one.
                    intent.AddFlags(ActivityFlags.ClearTop);
                    PendingIntent pendingIntent = PendingIntent.GetActivity(controller, 0, intent, PendingIntentFlags.OneShot);

                    NotificationCompat.Builder builder = new NotificationCompat.Builder(controller,id)
                        .SetContentTitle(entity.title)
                        .SetContentText(entity.content)
                        .SetContentIntent(pendingIntent)
                        .SetAutoCancel(true)
                        .SetSmallIcon( Resource.Drawable.Dsb);

                    builder.SetDefaults(5);

                    notification = builder.Build();
                    notificationManager.Notify(notificationID, notification);
                }
                // Covers the case where the file gave no list, so the first entity is still
                // counted.
                if (Common.ListNotification == null)
                {
                    Common.ListNotification = new List<NotificationEntity>();
                }
                Common.ListNotification.Add(entity);
            }
            catch
            {
            }

        }

        public static void SetNotificationDt(string datetime)
        {
            // Saves to the user-info JSON file first, then keeps the same value in
            // Common.NotificationDt.
            FileSystemForUserInfo.WriteJsonForNotificationDt(CommonFileNameConst.JSON_PATH_USER, datetime);

            // 外部変数にも格納
            Common.NotificationDt = datetime;
        }

        public static int GetCountNotification()
        {
            int count = 0;
            if (Common.ListNotification != null)
            {
                foreach (var notification in Common.ListNotification)
                {
                    // 未読の場合。
                    if (!notification.isRead)
                    {
                        count++;
                    }
                }
            }
            return count;
        }
    }
}
