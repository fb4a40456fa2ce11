/*
 * Keeps a newest-first history of viewed sections for one user in a JSON file at the given path,
 * trimmed to a maximum count stored in the same file. An entry is identified by countyCd,
 * onlineGrpCd, sectionBang and snBang, and writing the same entry again moves it to the front. The
 * user ID and the default limit are set only when the file is first created.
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
	public class FileSystemForOnlinevRireki
    {

        /// <summary>
        /// Used only when a new file is created.
        /// </summary>
        public static int RIREKI_MAX_COUNT_DEFAULT = 20;


        public static void WriteJsonForRireki(string fileFullPath, string userId, 
                                              OnlinevDetailEntity rirekiData)
        {
            JsonOnlinevContent contents = ReadJsonForRireki(fileFullPath);
            if (contents == null)
            {
                contents = new JsonOnlinevContent();
                contents.UserID = userId;
                contents.MaxCount = RIREKI_MAX_COUNT_DEFAULT;
                contents.Rireki = new List<OnlinevDetailEntity>();
            }

            // 県コード・グループコード・小節の番号が同じものがあったら削除する
            for (int i = contents.Rireki.Count - 1; i >= 0; i--)
            {
                // All four codes must match for an entry to count as the same one. Any difference
                // keeps both entries.
                if (rirekiData.countyCd.Equals(contents.Rireki[i].countyCd) &&
                    rirekiData.onlineGrpCd.Equals(contents.Rireki[i].onlineGrpCd) &&
                    rirekiData.sectionBang.Equals(contents.Rireki[i].sectionBang) &&
                    rirekiData.snBang.Equals(contents.Rireki[i].snBang))
                {
                    contents.Rireki.RemoveAt(i);
                }
            }

            // The new entry goes to index 0, and entries at the end are cut until the count is at
            // most MaxCount. For example, with MaxCount 20 and 20 stored entries, a new entry
            // pushes out the last one.
            contents.Rireki.Insert(0, rirekiData);
            while (contents.Rireki.Count > contents.MaxCount)
            {
                contents.Rireki.RemoveAt(contents.Rireki.Count - 1);
            }


            var text = Serialize(contents);
            File.WriteAllText(fileFullPath, text);
        }

        /// <summary>
        /// 書籍情報の履歴の 最大件数を変更する
        /// </summary>
		public static void ChgMaxCountForOnlinevRireki(string fileFullPath, string userId, int maxCount)
		{
			JsonOnlinevContent contents = ReadJsonForRireki(fileFullPath);

			if (contents == null)
			{
				contents = new JsonOnlinevContent();
				contents.UserID = userId;
				contents.MaxCount = maxCount;
                contents.Rireki = new List<OnlinevDetailEntity>();
			}
			else
			{
				// For an existing file the userId argument is ignored and only the limit changes.
				// The list is cut to the new limit on the next write.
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
        public static JsonOnlinevContent ReadJsonForRireki(string fileFullPath)
        {
            JsonOnlinevContent retdata = null;

            if (File.Exists(fileFullPath))
            {
                retdata = Deserialize(ReadText(fileFullPath));
            }
            return retdata;
        }

        /// <summary>
        /// グループコード・小節の番号に紐づく履歴情報を削除
        /// </summary>
        /// <param name="fileFullPath"></param>
        /// <param name="onlineGrpCd"></param>
        /// <param name="sectionBang"></param>
        /// <param name="snBang"></param>
        public static void RemoveJsonForRireki(string fileFullPath, string onlineGrpCd, 
                                               string sectionBang, string snBang)
        {
            JsonOnlinevContent contents = ReadJsonForRireki(fileFullPath);

			if (contents == null) return;

            // グループコード・小節の番号が同じものがあったら削除する
            for (int i = contents.Rireki.Count - 1; i >= 0; i--)
            {
                // Unlike the write, this does not compare countyCd, so matching entries under
                // every county code are removed.
                if (onlineGrpCd.Equals(contents.Rireki[i].onlineGrpCd) &&
                    sectionBang.Equals(contents.Rireki[i].sectionBang) &&
                    snBang.Equals(contents.Rireki[i].snBang))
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

        private static string Serialize(JsonOnlinevContent content)
        {
            return JsonConvert.SerializeObject(content);
        }
        private static JsonOnlinevContent Deserialize(string text)
        {
            return JsonConvert.DeserializeObject<JsonOnlinevContent>(text);
        }

    }
}
