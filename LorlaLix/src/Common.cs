/*
 * Holds app-wide state as static properties: screen metrics, the signed-in user, language and
 * country, location and notification lists, and page settings. Any code can read or assign them,
 * with no locking.
 */
using System;
using System.Collections.Generic;

using Android.Content.Res;

using CommonTool;
using FileSystem;

namespace LorlaLix
{
    public class Common
    {
        public static ScreenLayout ModelType { get; set; }

		public static int StatusBarHeight { get; set; }

		public static float ScreenWidth { get; set; }

		public static float ScreenHeight { get; set; }

		public static float NaviBarHeight { get; set; }

        public static List<Type> ListTypeOfPage { get; set; }

        public static string ModelNumber = "tengxun";
        /// <summary>
        /// Read from Android.OS.Build when the class is first used. The auto-properties above and
        /// below stay at their defaults until something assigns them.
        /// </summary>
        public static string ManufacturerName = Android.OS.Build.Manufacturer;

        public const int REQUEST_PARENT_CODE = 1;
        public static string VideoURL { get; set; }
		public static bool IsAllowNotification { get; set; }

        public static UserInfoEntity UserInfoApp { get; set; }

		public static string Lang { get; set; }
		public static int Country { get; set; }
        public static string Version { get; set; }

        public static bool IsAllowLocation { get; set; }
        public static List<LocationEntity> ListLocation { get; set; }
        public static LocationManager LocManager { get; set; }

        public static PageIsWebEntity PageIsWebInfo = null;

        /// <summary>
        /// Logged in means UserInfoApp is set and its userId is neither null nor empty. A user
        /// object with an empty id counts as logged out.
        /// </summary>
        public static bool IsLogin
        {
            get { 
                if (UserInfoApp != null && !String.IsNullOrEmpty(UserInfoApp.userId))
                {
                    return true;
                }
                return false;
            }
        }
        /// <summary>
        /// Returns String.Empty, never null, whenever IsLogin is false.
        /// </summary>
        public static string UserId{
            get{
                if (IsLogin)
                {
                    return UserInfoApp.userId;
                }
                return String.Empty;
            }
        }

        public static string NotificationDt { get; set; }
        public static List<NotificationEntity> ListNotification { get; set; }

        public static bool IsFeedbackOpen { get; set; }

        public static TransLang TransLang { get; set; }

    }
}
