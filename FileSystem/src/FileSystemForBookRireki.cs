/*
 * Keeps a list of recently studied books in one JSON file, newest first and capped at a maximum
 * count. ReadJsonForRireki loads the whole file into a JsonBookContent holding UserID, MaxCount
 * and Rireki, or returns null when the file is missing. Each changing method reads through it,
 * edits the object in memory and rewrites the entire file with File.WriteAllText.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using System.IO;

namespace FileSystem
{
    public class FileSystemForBookRireki
    {
        /// <summary>
        /// Cap used only when WriteJsonForRireki creates a new file; an existing file keeps its
        /// stored MaxCount. This is a public mutable static, so changing it affects later new
        /// files.
        /// </summary>
        public static int RIREKI_MAX_COUNT_DEFAULT = 20;

        /// <summary>
        /// 履歴の書き込み
        /// </summary>
        /// <param name="userId">ユーザID</param>
        /// <param name="rirekiData">学習書情報</param>
        public static void WriteJsonForRireki(string fileFullPath, string userId, BookMastInfoEntity rirekiData)
        {
            // Null here means no file yet. An existing file's UserID is kept as stored, not
            // replaced by userId.
            JsonBookContent jsonObj = ReadJsonForRireki(fileFullPath);
            if (jsonObj == null)
            {
                jsonObj = new JsonBookContent()
                {
                    UserID = userId,
                    MaxCount = RIREKI_MAX_COUNT_DEFAULT,
                    Rireki = new List<BookMastInfoEntity>()
                };
            }

            //Desc : 学習書画面へ移動し、学習書CD一致した場合、画像情報を更新
            for (int i = jsonObj.Rireki.Count - 1; i >= 0; i--)
            {
                // Walks backward so RemoveAt does not shift items not yet visited, and every
                // earlier entry with the same bookCd goes. For example, [A,B,A] written with A
                // becomes [B], then [A,B]. rirekiData.bookCd must be non-null.
                if (rirekiData.bookCd.Equals(jsonObj.Rireki[i].bookCd))
                {
                    jsonObj.Rireki.RemoveAt(i);
                }
            }

            //Desc : 最新の単語情報を最大記録数内、先頭へ挿入
            jsonObj.Rireki.Insert(0, rirekiData);

            // Trims from the tail, the oldest end. With MaxCount 20 and 20 stored, the insert
            // makes 21 and one is removed. A MaxCount of zero or less empties the list, and the
            // Count > 0 test then ends the loop.
            while (jsonObj.Rireki.Count > jsonObj.MaxCount && jsonObj.Rireki.Count > 0)
            {
                jsonObj.Rireki.RemoveAt(jsonObj.Rireki.Count - 1);
            }

            string text = Serialize(jsonObj);
            File.WriteAllText(fileFullPath, text);
        }

        /// <summary>
        /// 学習書履歴最大記録数の更新
        /// </summary>
        public static void ChgMaxCountForBookRireki(string fileFullPath, string userId, int maxCount)
        {
            // Only the new cap is stored; the list is not trimmed here, so a lower cap takes
            // effect on the next WriteJsonForRireki.
            JsonBookContent jsonObj = ReadJsonForRireki(fileFullPath);

            if (jsonObj == null)
            {
                jsonObj = new JsonBookContent()
                {
                    UserID = userId,
                    MaxCount = maxCount,
                    Rireki = new List<BookMastInfoEntity>()
                };
            }
            else
            {
                jsonObj.MaxCount = maxCount;
            }

            string text = Serialize(jsonObj);
            File.WriteAllText(fileFullPath, text);
        }

        /// <summary>
        /// 学習書履歴情報の取得
        /// </summary>
        /// <returns>The json for rireki.</returns>
        public static JsonBookContent ReadJsonForRireki(string fileFullPath)
        {
            JsonBookContent jsonObj = null;
            if (File.Exists(fileFullPath))
            {
                // Reads all text and deserializes it in one step. Malformed JSON makes Json.NET
                // throw, and every caller in this class lets the exception propagate.
                jsonObj = Deserialize(ReadText(fileFullPath));
            }

            return jsonObj;
        }

        /// <summary>
        /// 学習書履歴情報の削除（1件）
        /// </summary>
        public static void RemoveJsonForRireki(string fileFullPath, string bookCd)
        {
            JsonBookContent jsonObj = ReadJsonForRireki(fileFullPath);

            // A missing file means there is nothing to remove, so no file is created.
            if (jsonObj == null)
            {
                return;
            }

            for (int i = jsonObj.Rireki.Count - 1; i >= 0; i--)
            {
                // Same backward removal as in WriteJsonForRireki, and bookCd must be non-null. The
                // file is rewritten even when nothing matched.
                if (bookCd.Equals(jsonObj.Rireki[i].bookCd))
                {
                    jsonObj.Rireki.RemoveAt(i);
                }
            }

            string text = Serialize(jsonObj);
            File.WriteAllText(fileFullPath, text);
        }

        public static string ReadText(string filePath)
        {
            return File.ReadAllText(filePath);
        }

        private static string Serialize(JsonBookContent content)
        {
            return JsonConvert.SerializeObject(content);
        }

        private static JsonBookContent Deserialize(string text)
        {
            return JsonConvert.DeserializeObject<JsonBookContent>(text);
        }
    }
}
