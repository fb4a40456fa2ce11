/*
 * Keeps a newest-first list of notifications in one JSON file at the given path, together with the
 * largest number of entries to keep. Entries are identified by requestId. Adding moves a
 * notification to the front, updating replaces it where it stands, and deleting drops it. Each
 * operation reads the file, or starts from an empty list with the default limit when the file is
 * missing, then edits the list and writes it back, so a write creates the file if needed.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.IO;

namespace FileSystem
{
    /// <summary>
    /// 履歴Json ファイル
    /// </summary>
	public class FileSystemForNotification
    {
        /// <summary>
        /// Used only when a new file is created, because an existing file keeps its own MaxCount.
        /// </summary>
        public static int RIREKI_MAX_COUNT_DEFAULT = 20;


        /// <summary>
        /// 同じ通知は削除し、先頭に持ってくる
        /// </summary>
        /// <param name="fileFullPath"></param>
        /// <param name="notiData"></param>
        public static void WriteJsonForNotification(string fileFullPath, 
                                      NotificationEntity notiData)
        {
            JsonNotiContent contents = ReadJsonForNotification(fileFullPath);
			if (contents == null)
			{
				contents = new JsonNotiContent();
                contents.MaxCount = RIREKI_MAX_COUNT_DEFAULT;
				contents.Rireki = new List<NotificationEntity>();
			}
			
            // requestIDをキーに、同じものがあったら削除する
            for (int i = contents.Rireki.Count - 1; i >= 0; i--)
            {
                if (notiData.requestId.Equals(contents.Rireki[i].requestId))
                {
					contents.Rireki.RemoveAt(i);
                }
			}

            // Example: with MaxCount 3 and list [A, B, C], writing D gives [D, A, B, C], and the
            // loop below drops C to leave [D, A, B]. Writing B instead first removes the old B,
            // giving [B, A, C] with nothing trimmed.
            contents.Rireki.Insert(0, notiData);
            // The while loop cuts a list that is over the limit, for example after
            // ChgMaxCountForNotification lowered it, all the way down to MaxCount in one write.
            while (contents.Rireki.Count > contents.MaxCount)
            {
                contents.Rireki.RemoveAt(contents.Rireki.Count - 1);
            }
			
            var text = Serialize(contents);
            File.WriteAllText(fileFullPath, text);
		}


        /// <summary>
        /// 同じ通知を同じ位置で置き換える
        /// </summary>
        /// <param name="fileFullPath"></param>
        /// <param name="entity"></param>
        public static void UpdateFromNotification(string fileFullPath,
                                                  NotificationEntity entity)
        {
            JsonNotiContent contents = ReadJsonForNotification(fileFullPath);
            if (contents == null)
            {
                contents = new JsonNotiContent();
                contents.MaxCount = RIREKI_MAX_COUNT_DEFAULT;
                contents.Rireki = new List<NotificationEntity>();
            }

            // requestIDをキーに、同じものがあったら置き換える
            for (int i = contents.Rireki.Count - 1; i >= 0; i--)
            {
                if (entity.requestId.Equals(contents.Rireki[i].requestId))
                {
                    // Removing and inserting at the same index keeps the entry's position, and the
                    // backward loop keeps i valid. With no match the list is written back
                    // unchanged.
                    contents.Rireki.RemoveAt(i);
					contents.Rireki.Insert(i, entity);
                }
            }

            var text = Serialize(contents);
            File.WriteAllText(fileFullPath, text);
        }


        /// <summary>
        /// notifileから削除する
        /// </summary>
        /// <param name="fileFullPath"></param>
        /// <param name="entity"></param>
        public static void DeleteFromNotification(string fileFullPath, NotificationEntity entity)
        {
            // A missing file is created holding an empty list, even though there was nothing to
            // delete.
            JsonNotiContent contents = ReadJsonForNotification(fileFullPath);
            if (contents == null)
            {
                contents = new JsonNotiContent();
                contents.MaxCount = RIREKI_MAX_COUNT_DEFAULT;
                contents.Rireki = new List<NotificationEntity>();
            }

            // requestIDをキーに、同じものがあったら削除する
            for (int i = contents.Rireki.Count - 1; i >= 0; i--)
            {
                if (entity.requestId.Equals(contents.Rireki[i].requestId))
                {
                    contents.Rireki.RemoveAt(i);
                }
            }

            var text = Serialize(contents);
            File.WriteAllText(fileFullPath, text);
        }


        /// <summary>
        /// 通知の最大件数を変更する
        /// </summary>
		public static void ChgMaxCountForNotification(string fileFullPath, int maxCount)
		{
			JsonNotiContent contents = ReadJsonForNotification(fileFullPath);

			if (contents == null)
			{
				contents = new JsonNotiContent();
				contents.MaxCount = maxCount;
				contents.Rireki = new List<NotificationEntity>();
			}
			else
			{
				// Only the limit changes here. Entries beyond the new limit stay until the next
				// WriteJsonForNotification trims them.
				contents.MaxCount = maxCount;
			}

			var text = Serialize(contents);
			File.WriteAllText(fileFullPath, text);
		}
		
        /// <summary>
        /// jsonの情報を読み込む
        /// </summary>
        /// <param name="fileFullPath"></param>
        /// <returns></returns>
        public static JsonNotiContent ReadJsonForNotification(string fileFullPath)
        {
            JsonNotiContent retdata = null;

            if (File.Exists(fileFullPath))
            {
                retdata = Deserialize(ReadText(fileFullPath));
            }
            return retdata;
        }

        public static string ReadText(string filePath)
        {
            return File.ReadAllText(filePath);
        }

        private static string Serialize(JsonNotiContent content)
        {
            return JsonConvert.SerializeObject(content);
        }
        private static JsonNotiContent Deserialize(string text)
        {
            // Parse errors are not caught here and reach the caller.
            return JsonConvert.DeserializeObject<JsonNotiContent>(text);
        }

    }
}
