/*
 * Keeps the dictionary search history in one JSON file as a JsonDicContent holding MaxCount and
 * Rireki, newest first and capped at MaxCount. It follows the same read, edit in memory and
 * rewrite-whole-file cycle as the book history. Entries are matched by search word, and the file
 * holds no user ID.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using System.IO;

namespace FileSystem
{
    public class FileSystemForDicRireki
    {
        /// <summary>
        /// Cap used only for a newly created history file; an existing file keeps its stored
        /// MaxCount.
        /// </summary>
        public static int RIREKI_MAX_COUNT_DEFAULT = 50;

        /// <summary>
        /// 履歴の書き込み
        /// </summary>
        /// <param name="rirekiData">辞書履歴情報</param>
        public static void WriteJsonForDicRireki(string fileFullPath, DicRirekiEntity rirekiData)
        {
            JsonDicContent jsonObj = ReadJsonForDicRireki(fileFullPath);
            if (jsonObj == null)
            {
                jsonObj = new JsonDicContent()
                {
                    MaxCount = RIREKI_MAX_COUNT_DEFAULT,
                    Rireki = new List<DicRirekiEntity>()
                };
            }

            //Desc : 検索語が一致した履歴を削除
            for (int i = jsonObj.Rireki.Count - 1; i >= 0; i--)
            {
                // Removes every older entry with the same search word, walking backward so
                // removals skip nothing. string.Equals is ordinal and case-sensitive, so "Apple"
                // and "apple" stay as separate entries. rirekiData.searchWord must be non-null.
                if (rirekiData.searchWord.Equals(jsonObj.Rireki[i].searchWord))
                {
                    jsonObj.Rireki.RemoveAt(i);
                }
            }

            //Desc : 最新の単語情報を最大記録数内、先頭へ挿入
            jsonObj.Rireki.Insert(0, rirekiData);

            // Drops the oldest entries from the tail until the count fits. For example, 51 entries
            // after an insert under the default cap of 50 become 50.
            while (jsonObj.Rireki.Count > jsonObj.MaxCount && jsonObj.Rireki.Count > 0)
            {
                jsonObj.Rireki.RemoveAt(jsonObj.Rireki.Count - 1);
            }

            string text = Serialize(jsonObj);
            File.WriteAllText(fileFullPath, text);
        }

        /// <summary>
        /// 辞書履歴最大記録数の更新
        /// </summary>
        public static void ChgMaxCountForDicRireki(string fileFullPath, int maxCount)
        {
            // Changing the cap does not trim stored entries; that happens on the next
            // WriteJsonForDicRireki.
            JsonDicContent jsonObj = ReadJsonForDicRireki(fileFullPath);

            if (jsonObj == null)
            {
                jsonObj = new JsonDicContent()
                {
                    MaxCount = maxCount,
                    Rireki = new List<DicRirekiEntity>()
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
        /// 辞書履歴情報の取得
        /// </summary>
        /// <returns>The json for rireki.</returns>
        public static JsonDicContent ReadJsonForDicRireki(string fileFullPath)
        {
            JsonDicContent jsonObj = null;
            if (File.Exists(fileFullPath))
            {
                // A missing file yields null, which both writers in this class replace with a
                // fresh, empty history.
                jsonObj = Deserialize(ReadText(fileFullPath));
            }

            return jsonObj;
        }

        /// <summary>
        /// ファイルからテキストを読み込む
        /// </summary>
        /// <returns>テキスト</returns>
        public static string ReadText(string filePath)
        {
            return File.ReadAllText(filePath);
        }

        private static string Serialize(JsonDicContent content)
        {
            return JsonConvert.SerializeObject(content);
        }

        private static JsonDicContent Deserialize(string text)
        {
            return JsonConvert.DeserializeObject<JsonDicContent>(text);
        }
    }
}
