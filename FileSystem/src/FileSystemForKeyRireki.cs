/*
 * Stores key and info string pairs in one JSON file at exactly the path given, with no extension
 * added. Writing a key updates the info of the entry already holding that key, or appends a new
 * entry. Reading returns the info for a key, and removing drops every entry with that key. Each
 * change reads the whole file, edits the list and writes it all back.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.IO;

namespace FileSystem
{
    /// <summary>
    /// 情報参照履歴json ファイル
    /// </summary>
	public class FileSystemForKeyRireki
    {
        /// <summary>
        /// 情報をいれていく
        /// </summary>
        /// <param name="fileFullPath">フルパス</param>
        /// <param name="keyInfo">変更データ</param>
        public static void WriteJsonForRireki(string fileFullPath, KeyInfoEntity keyInfo)
        {
            JsonKeyInfoContent contents = ReadAllJsonForRireki(fileFullPath);
            if (contents == null)
            {
                contents = new JsonKeyInfoContent();
                contents.Rireki = new List<KeyInfoEntity>();
            }

            bool bFlag = false;
            // Scanning from the end updates the most recently appended entry with this key. That
            // entry keeps its place in the list, and only its info changes.
            for (int i = contents.Rireki.Count - 1; i >= 0; i--)
            {
                if (keyInfo.key.Equals(contents.Rireki[i].key))
                {
                    contents.Rireki[i].info = keyInfo.info;
                    bFlag = true;
                    break;
                }
            }
            if (!bFlag)
            {
                contents.Rireki.Add(keyInfo);
            }

            var text = Serialize(contents);
            File.WriteAllText(fileFullPath, text);
        }

        /// <summary>
        /// キーを指定してjsonの情報を読み込む
        /// </summary>
        /// <param name="fileFullPath"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string ReadJsonForRireki(string fileFullPath, string key)
        {
            // A missing file or an absent key gives an empty string rather than null.
            string bookListInfo = string.Empty;
            if (File.Exists(fileFullPath))
            {
                JsonKeyInfoContent contents = null;
                contents = Deserialize(ReadText(fileFullPath));

                // The search runs from the end, so it finds the same entry that WriteJsonForRireki
                // updates.
                for (int i = contents.Rireki.Count - 1; i >= 0; i--)
                {
                    if (key.Equals(contents.Rireki[i].key))
                    {
                        bookListInfo = contents.Rireki[i].info;
                        break;
                    }
                }
            }

            return bookListInfo;
        }

        /// <summary>
        /// jsonを取得する
        /// </summary>
        /// <param name="fileFullPath"></param>
        public static JsonKeyInfoContent ReadAllJsonForRireki(string fileFullPath)
        {
            JsonKeyInfoContent retdata = null;

            if (File.Exists(fileFullPath))
            {
                retdata = Deserialize(ReadText(fileFullPath));
            }
            return retdata;
        }

        /// <summary>
        /// キーに紐づく履歴情報を削除
        /// </summary>
        /// <param name="fileFullPath"></param>
        /// <param name="key"></param>
        public static void RemoveJsonForRireki(string fileFullPath, string key)
        {
            var contents = ReadAllJsonForRireki(fileFullPath);

            // With no file there is nothing to remove, and no file is created.
            if (contents == null) return;

            // The loop runs backwards so that RemoveAt does not shift entries still to be checked.
            // The file is rewritten even when nothing matched.
            for (int i = contents.Rireki.Count - 1; i >= 0; i--)
            {
                if (key.Equals(contents.Rireki[i].key))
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

        private static string Serialize(JsonKeyInfoContent content)
        {
            return JsonConvert.SerializeObject(content);
        }
        /// <summary>
        /// Parse errors are not caught here and reach the caller.
        /// </summary>
        private static JsonKeyInfoContent Deserialize(string text)
        {
            return JsonConvert.DeserializeObject<JsonKeyInfoContent>(text);
        }
    }
}
