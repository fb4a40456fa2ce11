/*
 * Keeps a newest-first list of used tools in a JSON file at the given path, one entry per
 * toolType. The list is limited by a count stored in the file, which is set to 3 when the file is
 * created.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.IO;

namespace FileSystem
{
	/// <summary>
	/// ツール履歴用のJsonインタフェース
	/// </summary>
	public class FileSystemForToolsRireki
	{
        public static int RIREKI_MAX_COUNT_DEFAULT = 3;

        public static void WriteJsonForRireki(string fileFullPath, ToolsEntity rirekiData)
        {
            JsonToolsContent contents = ReadJsonForRireki(fileFullPath);
            if (contents == null)
            {
                contents = new JsonToolsContent();
                contents.MaxCount = RIREKI_MAX_COUNT_DEFAULT;
                contents.Rireki = new List<ToolsEntity>();
            }

            // ツール種類が同じものがあったら削除（先頭に持ってくるため、一度削除する）
            for (int i = contents.Rireki.Count - 1; i >= 0; i--)
            {
                // Any entry with the same toolType is removed so that the new one can take the
                // front place.
                if (rirekiData.toolType.Equals(contents.Rireki[i].toolType))
                {
                    contents.Rireki.RemoveAt(i);
                }
            }

            contents.Rireki.Insert(0, rirekiData);
            // At most one entry is dropped from the end per call. Each call adds one entry, so a
            // list that was within MaxCount stays within it. Example: with MaxCount 3 and [A, B,
            // C], adding D gives [D, A, B].
            if (contents.Rireki.Count > contents.MaxCount)
            {
                contents.Rireki.RemoveAt(contents.Rireki.Count - 1);
            }


            var text = Serialize(contents);
            File.WriteAllText(fileFullPath, text);
        }

        /// <summary>
        /// jsonの情報を読み込む
        /// </summary>
        /// <param name="fileFullPath"></param>
        /// <returns></returns>
        public static JsonToolsContent ReadJsonForRireki(string fileFullPath)
        {
            JsonToolsContent retdata = null;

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

        private static string Serialize(JsonToolsContent content)
        {
            return JsonConvert.SerializeObject(content);
        }
        private static JsonToolsContent Deserialize(string text)
        {
            return JsonConvert.DeserializeObject<JsonToolsContent>(text);
        }

    }
}
