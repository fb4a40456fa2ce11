/*
 * Holds every setting FileSystemForUserInfo keeps in one JSON file; three members are fields whose
 * initializers supply defaults of true, false and true.
 */
namespace FileSystem
{
    public class JsonUserInfo
    {
        public UserInfoEntity UserInfo { get; set; }

        public string Lang { get; set; }

        public bool AllowLocation { get; set; }

        public bool AllowNotification = true;

        public string DefaultStartPage { get; set; }

        public int NowLoopType { get; set; }

        public bool PrivacyPolicy = false;

        public string NewVersion { get; set; }

        public string NotificationDt { get; set; }

        public bool IsFeedbackOpen { get; set; }

        public bool IsAutoRead = true;
    }
}
