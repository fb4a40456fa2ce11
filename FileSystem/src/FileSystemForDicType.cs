/*
 * Stores the registered dictionary types with a use count for each, plus the type currently
 * selected for dictionary lookup and for translation, all in one JSON file as a
 * JsonDicTypeContent. Each method reads the file through ReadJsonForDicType, which returns null
 * when it is missing, then changes the object and writes the whole file back. WriteJsonForDicType
 * registers a type once, UpdateCountForDicType raises its count, and WriteJsonForCurrentType
 * records the current selection. UpdateCountForDicType changes no count unless the type was
 * registered first.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using System.IO;

namespace FileSystem
{
    public class FileSystemForDicType
    {

        /// <summary>
        /// 辞書種類情報の更新
        /// </summary>
        /// <param name="entity">辞書種類顧客情報</param>
        public static bool WriteJsonForDicType(string fileFullPath, DictionaryTypeEntity entity)
        {
            JsonDicTypeContent jsonObj = ReadJsonForDicType(fileFullPath);
            if (jsonObj == null)
            {
                jsonObj = new JsonDicTypeContent()
                {
                    Types = new List<DictionaryTypeEntity>()
                };
            }

            // A stored file may deserialize without a Types list, so the list is created here
            // before the search.
            if (jsonObj.Types == null) jsonObj.Types = new List<DictionaryTypeEntity>();
            bool isNew = true;
            int count = jsonObj.Types.Count;

            // Linear search by dicType. Only existence matters, so the first match stops it.
            for (int i = 0; i < count; i++)
            {
                if (entity.dicType.Equals(jsonObj.Types[i].dicType))
                {
                    isNew = false;
                    break;
                }
            }

            //is no save dictype?
            if (isNew)
            {
                jsonObj.Types.Add(entity);
                string text = Serialize(jsonObj);
                File.WriteAllText(fileFullPath, text);
            }

            return isNew;
        }

        /// <summary>
        /// 現在起動する辞書種類の書き込み
        /// </summary>
        public static void WriteJsonForCurrentType(string fileFullPath, int currentType, bool isDic)
        {
            JsonDicTypeContent jsonObj = ReadJsonForDicType(fileFullPath);
            if (jsonObj == null)
            {
                jsonObj = new JsonDicTypeContent()
                {
                    Types = new List<DictionaryTypeEntity>()
                };
            }

            // isDic picks which of the two selection fields receives currentType. The other field
            // keeps its stored value, so both selections live in the same file.
            if (isDic)
            {
                jsonObj.typeForDic = currentType;
            }
            else
            {
                jsonObj.typeForTrans = currentType;
            }

            string text = Serialize(jsonObj);
            File.WriteAllText(fileFullPath, text);
        }

        /// <summary>
        /// 辞書種類情報の更新（1件）
        /// </summary>
        /// <param name="entity">辞書種類顧客情報</param>
        public static void UpdateCountForDicType(string fileFullPath, DictionaryTypeEntity entity)
        {
            JsonDicTypeContent jsonObj = ReadJsonForDicType(fileFullPath);

            // With no file there is no type to count, so nothing is created.
            if (jsonObj == null)
            {
                return;
            }

            int count = jsonObj.Types.Count;


            // Raises only the first entry whose dicType matches. An unknown dicType leaves every
            // count as it was, but the file is still rewritten.
            for (int i = 0; i < count; i++)
            {
                if (entity.dicType.Equals(jsonObj.Types[i].dicType))
                {
                    // usedCount is a double, so 4.0 becomes 5.0.
                    jsonObj.Types[i].usedCount++;
                    break;
                }
            }

            string text = Serialize(jsonObj);
            File.WriteAllText(fileFullPath, text);
        }

        /// <summary>
        /// 辞書種類情報の取得
        /// </summary>
        /// <returns>The json for dictionary types.</returns>
        public static JsonDicTypeContent ReadJsonForDicType(string fileFullPath)
        {
            JsonDicTypeContent jsonObj = null;
            if (File.Exists(fileFullPath))
            {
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

        private static string Serialize(JsonDicTypeContent content)
        {
            return JsonConvert.SerializeObject(content);
        }

        private static JsonDicTypeContent Deserialize(string text)
        {
            return JsonConvert.DeserializeObject<JsonDicTypeContent>(text);
        }
    }
}
