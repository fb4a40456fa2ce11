/*
 * Stores a set of user settings as one JSON object in a single file, with one write method and one
 * read method per setting. Every write does a read-modify-write: it loads the whole object if the
 * file exists, replaces one member and rewrites the whole file, so the other settings survive.
 * Every read loads the whole object and returns one member, or a fixed fallback when the file is
 * missing or parses to null. ReadText, Serialize and Deserialize are the shared steps, and
 * Deserialize turns unparseable text into a fresh JsonUserInfo holding its defaults instead of
 * throwing.
 */
using System.IO;

namespace FileSystem
{
    public class FileSystemForUserInfo
    {
        /// <summary>
        /// Replaces the stored UserInfo while keeping every other setting. The same five steps
        /// (load or create, null check, set one member, serialize, overwrite) repeat in each
        /// WriteJsonFor method below, so a change to the pattern must be made in all of them.
        /// Example: with a file holding Lang "en", writing a new UserInfo leaves Lang as "en" in
        /// the rewritten file.
        /// </summary>
        public static void WriteJsonForUserInfo(string fileFullPath, UserInfoEntity userInfo)
        {
            JsonUserInfo oldDat = null;

            if (File.Exists(fileFullPath))
            {
                // Text that is not valid JSON comes back as a new JsonUserInfo, so the write that
                // follows replaces everything previously stored with default values.
                oldDat = Deserialize(ReadText(fileFullPath));
            }
            else
            {
                oldDat = new JsonUserInfo();
            }

            // Deserialize can still return null, for example when the file holds the JSON literal
            // null; without this check the assignment below would throw a NullReferenceException.
            if (oldDat == null)
            {
                oldDat = new JsonUserInfo();
            }

            oldDat.UserInfo = userInfo;

            string jsonString = Serialize(oldDat);

            // WriteAllText creates the file or overwrites it entirely; the containing directory
            // must already exist, otherwise it throws.
            File.WriteAllText(fileFullPath, jsonString);
        }

        /// <summary>
        /// Stores the language string as given; a null is written as a JSON null and later read
        /// back as null.
        /// </summary>
        public static void WriteJsonForLang(string fileFullPath, string lang)
        {
            JsonUserInfo oldDat = null;

            if (File.Exists(fileFullPath))
            {
                oldDat = Deserialize(ReadText(fileFullPath));
            }
            else
            {
                oldDat = new JsonUserInfo();
            }

            if (oldDat == null)
            {
                oldDat = new JsonUserInfo();
            }

            oldDat.Lang = lang;

            string jsonString = Serialize(oldDat);

            File.WriteAllText(fileFullPath, jsonString);
        }

        public static void WriteJsonForAllowLocation(string fileFullPath, bool allow)
        {
            JsonUserInfo oldDat = null;

            if (File.Exists(fileFullPath))
            {
                oldDat = Deserialize(ReadText(fileFullPath));
            }
            else
            {
                oldDat = new JsonUserInfo();
            }

            if (oldDat == null)
            {
                oldDat = new JsonUserInfo();
            }

            oldDat.AllowLocation = allow;

            string jsonString = Serialize(oldDat);

            File.WriteAllText(fileFullPath, jsonString);
        }

        public static void WriteJsonForAllowNotification(string fileFullPath, bool allow)
        {
            JsonUserInfo oldDat = null;

            if (File.Exists(fileFullPath))
            {
                oldDat = Deserialize(ReadText(fileFullPath));
            }
            else
            {
                oldDat = new JsonUserInfo();
            }

            if (oldDat == null)
            {
                oldDat = new JsonUserInfo();
            }

            oldDat.AllowNotification = allow;

            string jsonString = Serialize(oldDat);

            File.WriteAllText(fileFullPath, jsonString);
        }
        /// <summary>
        /// The loop type is stored as a plain integer with no range check; ReadJsonForLoopType
        /// returns 0 when nothing is stored.
        /// </summary>
        public static void WriteJsonForLoopType(string fileFullPath, int loopType)
        {
            JsonUserInfo oldDat = null;

            if (File.Exists(fileFullPath))
            {
                oldDat = Deserialize(ReadText(fileFullPath));
            }
            else
            {
                oldDat = new JsonUserInfo();
            }

            if (oldDat == null)
            {
                oldDat = new JsonUserInfo();
            }

            oldDat.NowLoopType = loopType;

            string jsonString = Serialize(oldDat);

            File.WriteAllText(fileFullPath, jsonString);
        }
        /// <summary>
        /// The date-time is kept as an unparsed string and ReadJsonForNotificationDt hands it back
        /// unchanged, so writers and readers must agree on its format themselves.
        /// </summary>
        public static void WriteJsonForNotificationDt(string fileFullPath, string datetime)
        {
            JsonUserInfo oldDat = null;

            if (File.Exists(fileFullPath))
            {
                oldDat = Deserialize(ReadText(fileFullPath));
            }
            else
            {
                oldDat = new JsonUserInfo();
            }

            if (oldDat == null)
            {
                oldDat = new JsonUserInfo();
            }

            oldDat.NotificationDt = datetime;

            string jsonString = Serialize(oldDat);

            File.WriteAllText(fileFullPath, jsonString);
        }
        public static void WriteJsonForDefaultStartPage(string fileFullPath, string startPage)
        {
            JsonUserInfo oldDat = null;

            if (File.Exists(fileFullPath))
            {
                oldDat = Deserialize(ReadText(fileFullPath));
            }
            else
            {
                oldDat = new JsonUserInfo();
            }

            if (oldDat == null)
            {
                oldDat = new JsonUserInfo();
            }

            oldDat.DefaultStartPage = startPage;

            string jsonString = Serialize(oldDat);

            File.WriteAllText(fileFullPath, jsonString);
        }
        public static void WriteJsonForNewVersion(string fileFullPath, string version)
        {
            JsonUserInfo oldDat = null;

            if (File.Exists(fileFullPath))
            {
                oldDat = Deserialize(ReadText(fileFullPath));
            }
            else
            {
                oldDat = new JsonUserInfo();
            }

            if (oldDat == null)
            {
                oldDat = new JsonUserInfo();
            }

            oldDat.NewVersion = version;

            string jsonString = Serialize(oldDat);

            File.WriteAllText(fileFullPath, jsonString);
        }
        public static void WriteJsonForFeedbackOpen(string fileFullPath, bool on)
        {
            JsonUserInfo oldDat = null;

            if (File.Exists(fileFullPath))
            {
                oldDat = Deserialize(ReadText(fileFullPath));
            }
            else
            {
                oldDat = new JsonUserInfo();
            }

            if (oldDat == null)
            {
                oldDat = new JsonUserInfo();
            }

            oldDat.IsFeedbackOpen = on;

            string jsonString = Serialize(oldDat);

            File.WriteAllText(fileFullPath, jsonString);
        }
        /// <summary>
        /// Once written, the stored value takes precedence over the fallback that
        /// ReadJsonForPrivacyPolicy uses for a missing file.
        /// </summary>
        public static void WriteJsonForPrivacyPolicy(string fileFullPath, bool on)
        {
            JsonUserInfo oldDat = null;

            if (File.Exists(fileFullPath))
            {
                oldDat = Deserialize(ReadText(fileFullPath));
            }
            else
            {
                oldDat = new JsonUserInfo();
            }

            if (oldDat == null)
            {
                oldDat = new JsonUserInfo();
            }

            oldDat.PrivacyPolicy = on;

            string jsonString = Serialize(oldDat);

            File.WriteAllText(fileFullPath, jsonString);
        }

        public static void WriteJsonForIsAutoRead(string fileFullPath, bool on)
        {
            JsonUserInfo oldDat = null;

            if (File.Exists(fileFullPath))
            {
                oldDat = Deserialize(ReadText(fileFullPath));
            }
            else
            {
                oldDat = new JsonUserInfo();
            }

            if (oldDat == null)
            {
                oldDat = new JsonUserInfo();
            }

            oldDat.IsAutoRead = on;

            string jsonString = Serialize(oldDat);

            File.WriteAllText(fileFullPath, jsonString);
        }


        /// <summary>
        /// Returns null in three cases: no file, text that deserializes to null, or a stored object
        /// without a UserInfo member, so callers must handle null.
        /// </summary>
        public static UserInfoEntity ReadJsonForUserInfo(string fileFullPath)
        {
            JsonUserInfo data = null;

            UserInfoEntity userInfo = null;

            if (File.Exists(fileFullPath))
            {
                data = Deserialize(ReadText(fileFullPath));

                if (data != null)
                {
                    userInfo = data.UserInfo;
                }
            }

            return userInfo;
        }

        public static string ReadJsonForLang(string fileFullPath)
        {
            JsonUserInfo data = null;

            string lang = null;

            if (File.Exists(fileFullPath))
            {
                data = Deserialize(ReadText(fileFullPath));

                if (data != null)
                {
                    lang = data.Lang;
                }
            }

            return lang;
        }
        public static string ReadJsonForDefaultStartPage(string fileFullPath)
        {
            JsonUserInfo data = null;

            string startPage = null;

            if (File.Exists(fileFullPath))
            {
                data = Deserialize(ReadText(fileFullPath));

                if (data != null)
                {
                    startPage = data.DefaultStartPage;
                }
            }

            return startPage;
        }

        /// <summary>
        /// Returns false both when the file is missing and when the key is absent, because
        /// AllowLocation has no initializer and defaults to false.
        /// </summary>
        public static bool ReadJsonForAllowLocation(string fileFullPath)
        {
            JsonUserInfo data = null;

            bool allow = false;

            if (File.Exists(fileFullPath))
            {
                data = Deserialize(ReadText(fileFullPath));

                if (data != null)
                {
                    allow = data.AllowLocation;
                }
            }

            return allow;
        }

        /// <summary>
        /// Falls back to true when the file is missing; when the file exists but lacks the key, the
        /// field initializer in JsonUserInfo also yields true, so both cases agree.
        /// </summary>
        public static bool ReadJsonForAllowNotification(string fileFullPath)
        {
            JsonUserInfo data = null;

            // 初期値
            bool allow = true;

            if (File.Exists(fileFullPath))
            {
                data = Deserialize(ReadText(fileFullPath));

                if (data != null)
                {
                    allow = data.AllowNotification;
                }
            }

            return allow;
        }

        /// <summary>
        /// Falls back to true only when the file is missing or parses to null; a file that exists
        /// without the PrivacyPolicy key, or an unparseable one, yields false from the JsonUserInfo
        /// field initializer. Example: after WriteJsonForLang on a fresh path, this returns false,
        /// because the written object already carries PrivacyPolicy false.
        /// </summary>
        public static bool ReadJsonForPrivacyPolicy(string fileFullPath)
        {
            JsonUserInfo data = null;

            bool allow = true;

            if (File.Exists(fileFullPath))
            {
                data = Deserialize(ReadText(fileFullPath));

                if (data != null)
                {
                    allow = data.PrivacyPolicy;
                }
            }

            return allow;
        }

        /// <summary>
        /// 0 is both the fallback and the default of NowLoopType, so a caller cannot tell an unset
        /// value from a stored 0.
        /// </summary>
        public static int ReadJsonForLoopType(string fileFullPath)
        {
            JsonUserInfo data = null;

            int loopType = 0;

            if (File.Exists(fileFullPath))
            {
                data = Deserialize(ReadText(fileFullPath));

                if (data != null)
                {
                    loopType = data.NowLoopType;
                }
            }

            return loopType;
        }
        public static string ReadJsonForNotificationDt(string fileFullPath)
        {
            JsonUserInfo data = null;

            string datetime = null;

            if (File.Exists(fileFullPath))
            {
                data = Deserialize(ReadText(fileFullPath));

                if (data != null)
                {
                    datetime = data.NotificationDt;
                }
            }

            return datetime;
        }
        public static string ReadJsonForNewVersion(string fileFullPath)
        {
            JsonUserInfo data = null;

            string version = null;

            if (File.Exists(fileFullPath))
            {
                data = Deserialize(ReadText(fileFullPath));

                if (data != null)
                {
                    version = data.NewVersion;
                }
            }

            return version;
        }

        /// <summary>
        /// The fallback false matches the default of IsFeedbackOpen, so a missing file and a
        /// missing key give the same result.
        /// </summary>
        public static bool ReadJsonForFeedbackOpen(string fileFullPath)
        {
            JsonUserInfo data = null;

            bool on = false;

            if (File.Exists(fileFullPath))
            {
                data = Deserialize(ReadText(fileFullPath));

                if (data != null)
                {
                    on = data.IsFeedbackOpen;
                }
            }

            return on;
        }

        /// <summary>
        /// As in ReadJsonForAllowNotification, the fallback true matches the IsAutoRead field
        /// initializer.
        /// </summary>
        public static bool ReadJsonForIsAutoRead(string fileFullPath)
        {
            JsonUserInfo data = null;

            bool on = true;

            if (File.Exists(fileFullPath))
            {
                data = Deserialize(ReadText(fileFullPath));

                if (data != null)
                {
                    on = data.IsAutoRead;
                }
            }

            return on;
        }

        /// <summary>
        /// Used by every read and write here; File.ReadAllText throws when the file does not exist,
        /// which is why each caller checks File.Exists first.
        /// </summary>
        public static string ReadText(string filePath)
        {
            return File.ReadAllText(filePath);
        }

        /// <summary>
        /// Uses the default Newtonsoft settings, so public fields such as AllowNotification are
        /// written alongside the properties and null members appear as JSON null.
        /// </summary>
        private static string Serialize(JsonUserInfo content)
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(content);
        }

        /// <summary>
        /// Swallows every exception from parsing and substitutes a default JsonUserInfo, so callers
        /// never see a parse error; it can still return null for text that parses to null.
        /// </summary>
        private static JsonUserInfo Deserialize(string text)
        {
            JsonUserInfo content = null;

            try
            {
                content = Newtonsoft.Json.JsonConvert.DeserializeObject<JsonUserInfo>(text);
            }
            catch
            {
                content = new JsonUserInfo();
            }

            return content;
        }
    }
}
