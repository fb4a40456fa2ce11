/*
 * Keeps a newest-first history of opened books for one user in a JSON file at the given path,
 * keyed by yqrCd and trimmed to a limit stored in the file. The user ID and the default limit of
 * 50 are set only when the file is first created, and later writes keep the stored values.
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
	public class FileSystemForRireki
    {
        public static int RIREKI_MAX_COUNT_DEFAULT = 50;


        public static void WriteJsonForRireki(string fileFullPath, string userId, BookRirekiEntity rirekiData)
        {
            JsonContent contents = ReadJsonForRireki(fileFullPath);
            if (contents == null)
            {
                contents = new JsonContent();
                contents.UserID = userId;
                contents.MaxCount = RIREKI_MAX_COUNT_DEFAULT;
                contents.Rireki = new List<BookRirekiEntity>();
            }

            // 参照キーが同じものがあったら削除（先頭に持ってくるため、一度削除する）
            for (int i = contents.Rireki.Count - 1; i >= 0; i--)
            {
                // Removing every entry with this yqrCd before inserting at index 0 leaves one
                // entry per yqrCd.
                if (rirekiData.yqrCd.Equals(contents.Rireki[i].yqrCd))
                {
                    contents.Rireki.RemoveAt(i);
                }
            }

            contents.Rireki.Insert(0, rirekiData);
            // Example: with MaxCount 50 and 50 entries, a new yqrCd goes to the front and the last
            // entry is dropped. A yqrCd already present only moves to the front, and nothing is
            // dropped.
            while (contents.Rireki.Count > contents.MaxCount)
            {
                contents.Rireki.RemoveAt(contents.Rireki.Count - 1);
            }


            var text = Serialize(contents);
            File.WriteAllText(fileFullPath, text);
        }

        /// <summary>
        /// 最大件数を変更する
        /// </summary>
		public static void ChgMaxCountForRireki(string fileFullPath, string userId, int maxCount)
		{
			JsonContent contents = ReadJsonForRireki(fileFullPath);

			if (contents == null)
			{
				contents = new JsonContent();
				contents.UserID = userId;
				contents.MaxCount = maxCount;
                contents.Rireki = new List<BookRirekiEntity>();
			}
			else
			{
				// Only the limit changes. An existing list longer than the new limit is cut on the
				// next WriteJsonForRireki.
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
        public static JsonContent ReadJsonForRireki(string fileFullPath)
        {
            JsonContent retdata = null;

            if (File.Exists(fileFullPath))
            {
                retdata = Deserialize(ReadText(fileFullPath));
            }
            return retdata;
        }

        /// <summary>
        /// 書籍コードに紐づく履歴情報を削除
        /// </summary>
        /// <param name="fileFullPath"></param>
        /// <param name="bookCd"></param>
        public static void RemoveJsonForRireki(string fileFullPath, string bookCd)
        {
            JsonContent contents = ReadJsonForRireki(fileFullPath);

			if (contents == null) return;

            // 参照キーが同じものがあったら削除
            for (int i = contents.Rireki.Count - 1; i >= 0; i--)
            {
                // The bookCd argument is compared with yqrCd, the same key that WriteJsonForRireki
                // uses.
                if (bookCd.Equals(contents.Rireki[i].yqrCd))
                {
                    contents.Rireki.RemoveAt(i);
                }
            }

            var text = Serialize(contents);
            File.WriteAllText(fileFullPath, text);
        }


        public static string ReadText(string filePath)
        {
            return File.ReadAllText(filePath);
        }

        private static string Serialize(JsonContent content)
        {
            return JsonConvert.SerializeObject(content);
        }
        private static JsonContent Deserialize(string text)
        {
            return JsonConvert.DeserializeObject<JsonContent>(text);
        }

    }
}
