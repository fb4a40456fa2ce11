/*
 * Keeps homework data for one base path in JSON files. A main file at the path plus ".json" holds
 * the book info, a list of setup entries and a list of history entries. A detail file named
 * path_bookCd_homeworkKbn.json holds the details for each book code and homework kind. Each write
 * method reads the whole main or detail file if it exists, changes one part and writes the whole
 * file back, so the other parts survive. List entries are matched by the pair bookCd and
 * homeworkKbn, and history details live only in the detail file, joined back in by
 * ReadJsonForHwkHwkInfo.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.IO;

namespace FileSystem
{
    /// <summary>
    /// ライトの宿題 履歴json ファイル
    /// </summary>
	public class FileSystemForHomework
	{
        /// <summary>
        /// ライトの 宿題設定の書籍情報格納
        /// </summary>
        /// <param name="fileFullPath"></param>
        /// <param name="bookInfo"></param>
        public static void WriteJsonForHwkBookInfo(string fileFullPath, BookMastInfoEntity bookInfo)
        {
            // Callers pass the path without an extension, because every method here appends
            // ".json" itself.
            fileFullPath += ".json";
            JsonHomeworkContent contents = null;
            if (File.Exists(fileFullPath))
            {
                // Reading the existing file first keeps setupInfo and hwkInfo as they are, and
                // only BookInfo is replaced. Text that fails to parse becomes an empty content
                // object through Deserialize, so the other parts are lost on this write.
                contents = Deserialize(ReadText(fileFullPath));
            }
            else
            {
                contents = new JsonHomeworkContent();
            }

            contents.BookInfo = bookInfo;

            var text = Serialize(contents);
            File.WriteAllText(fileFullPath, text);
        }

        /// <summary>
        /// ライトの　宿題設定情報の格納
        /// </summary>
        /// <param name="fileFullPath"></param>
        /// <param name="setupData"></param>
        public static void WriteJsonForSetupInfo(string fileFullPath, HwkSetupEntity setupData)
        {
            fileFullPath += ".json";
            JsonHomeworkContent contents = null;
            if (File.Exists(fileFullPath))
            {
                contents = Deserialize(ReadText(fileFullPath));
            }
            else
            {
                contents = new JsonHomeworkContent();
            }

            // A file written before any setup was stored has no list yet, so one is created before
            // matching.
            if (contents.setupInfo == null) contents.setupInfo = new List<HwkSetupEntity>();
            // Entries with the same bookCd and homeworkKbn as the new data are removed so that the
            // appended entry replaces them.
            for (int i = 0; i < contents.setupInfo.Count; i++)
            {
                var setup = contents.setupInfo[i];
                if (setup.bookCd.Equals(setupData.bookCd) &&
                    setup.homeworkKbn.Equals(setupData.homeworkKbn))
                {
                    contents.setupInfo.RemoveAt(i);
                }
            }

            // The new setup is appended, so a replaced entry moves from its old place to the end
            // of the list.
            contents.setupInfo.Add(setupData);
            var text = Serialize(contents);
            File.WriteAllText(fileFullPath, text);
        }


        /// <summary>
        /// ライトの宿題履歴の格納
        /// </summary>
        /// <param name="fileFullPath"></param>
        /// <param name="bookCd"></param>
        /// <param name="homeworkKbn"></param>
        /// <param name="hwkDetail"></param>
        public static void WriteJsonForHwkHwkInfo(string fileFullPath, string bookCd, string homeworkKbn, List<HwkTypeAEntity> hwkDetail)
        {
            // The extension goes into a separate variable because the bare path is still needed to
            // build the detail file name below.
            string tFullPath = fileFullPath + ".json";
            JsonHomeworkContent contents = null;
            if (File.Exists(tFullPath))
            {
                contents = Deserialize(ReadText(tFullPath));
            }
            else
            {
                contents = new JsonHomeworkContent();
            }

            if (contents.hwkInfo == null) contents.hwkInfo = new List<HwkRirekiEntity>();
            // Earlier history for this book and kind is dropped and the new entry starts at
            // position 0, so saving new details also resets the stored list position.
            contents.hwkInfo.RemoveAll(info => info.bookCd.Equals(bookCd) && info.homeworkKbn.Equals(homeworkKbn));
            var hwkEntity = new HwkRirekiEntity();
            hwkEntity.bookCd = bookCd;
            hwkEntity.homeworkKbn = homeworkKbn;
            // Details are kept out of the main file, and ReadJsonForHwkHwkInfo fills this field
            // from the detail file when reading.
            hwkEntity.hwkDetail = null;
            hwkEntity.position = 0;
            contents.hwkInfo.Add(hwkEntity);

            var text = Serialize(contents);
            File.WriteAllText(tFullPath, text);

            // hwkDetailはhwkディレクトリ配下に冊子コード＋区分の名前で履歴を作る
            WriteJsonForHwkDetailInfo(fileFullPath, bookCd, homeworkKbn, hwkDetail);
        }


        /// <summary>
        /// ライトの宿題　履歴の詳細情報の格納
        /// </summary>
        /// <param name="fileFullPath"></param>
        /// <param name="bookCd"></param>
        /// <param name="homeworkKbn"></param>
        /// <param name="hwkDetail"></param>
        public static void WriteJsonForHwkDetailInfo(string fileFullPath, string bookCd, string homeworkKbn, List<HwkTypeAEntity> hwkDetail)
        {
            // Example: path "data/hwk", bookCd "B01" and homeworkKbn "1" give
            // "data/hwk_B01_1.json". ReadJsonForHwkDetailInfo builds the same name, so both must
            // stay in step.
            fileFullPath = fileFullPath + "_" + bookCd + "_" + homeworkKbn + ".json";
            JsonHomeworkDetailContent contents = null;
            if (File.Exists(fileFullPath))
            {
                contents = DeserializeDetail(ReadText(fileFullPath));
            }
            else
            {
                contents = new JsonHomeworkDetailContent();
            }

            // The whole detail list is replaced. A null list is stored as null, and
            // ReadJsonForHwkDetailInfo then returns null.
            contents.hwkDetail = hwkDetail;

            var text = SerializeDetail(contents);
            File.WriteAllText(fileFullPath, text);
        }



        /// <summary>
        /// 宿題履歴の　リストのポジション指定
        /// </summary>
        /// <param name="fileFullPath"></param>
        /// <param name="position"></param>
        public static void WriteJsonForHwkHwkPosition(string fileFullPath, string bookCd, string homeworkKbn, int position)
        {
            fileFullPath += ".json";
            JsonHomeworkContent contents = null;
            if (File.Exists(fileFullPath))
            {
                contents = Deserialize(ReadText(fileFullPath));
            }
            else
            {
                contents = new JsonHomeworkContent();
            }

            // Without a history list there is no entry to update, so nothing is written and a
            // missing file stays missing.
            if (contents.hwkInfo == null) return;
            // Only the first entry matching bookCd and homeworkKbn gets the position. If none
            // matches, the file is still rewritten with its content unchanged.
            for (int i = 0; i < contents.hwkInfo.Count; i++)
            {
                if (contents.hwkInfo[i].bookCd.Equals(bookCd) &&
                    contents.hwkInfo[i].homeworkKbn.Equals(homeworkKbn))
                {
                    contents.hwkInfo[i].position = position;
                    break;
                }
            }

            var text = Serialize(contents);
            File.WriteAllText(fileFullPath, text);
        }


        //------ ファイル読み込み

        /// <summary>
        /// ライトの宿題　設定の書籍情報の読込
        /// </summary>
        /// <param name="fileFullPath"></param>
        /// <returns></returns>
        public static BookMastInfoEntity ReadJsonForHwkBookInfo(string fileFullPath)
        {
            JsonHomeworkContent contents = null;
            BookMastInfoEntity retdata = null;

            fileFullPath += ".json";
            // A missing file gives null. A file that failed to parse gives the BookInfo of an
            // empty content object.
            if (File.Exists(fileFullPath))
            {

                contents = Deserialize(ReadText(fileFullPath));
                if (contents != null)
                {
                    retdata = contents.BookInfo;
                }
            }
            return retdata;
        }

        /// <summary>
        /// ライトの　宿題設定情報の読込
        /// </summary>
        /// <param name="fileFullPath"></param>
        /// <param name="bookCd"></param>
        /// <param name="homeworkKbn"></param>
        /// <returns></returns>
        public static HwkSetupEntity ReadJsonForSetupInfo(string fileFullPath, string bookCd, string homeworkKbn)
        {
            JsonHomeworkContent contents = null;
            HwkSetupEntity retdata = null;

            fileFullPath += ".json";
            if (File.Exists(fileFullPath))
            {
                contents = Deserialize(ReadText(fileFullPath));

                if (contents != null && contents.setupInfo != null)
                {
                    // The first entry matching both codes is returned. It is freshly deserialized
                    // from the file, so changing it does not change the file until a write method
                    // is called.
                    for (int i = 0; i < contents.setupInfo.Count; i++)
                    {
                        var setup = contents.setupInfo[i];
                        if (setup.bookCd.Equals(bookCd) && 
                            setup.homeworkKbn.Equals(homeworkKbn))
                        {
                            retdata = setup;
                            break;
                        }
                    }
                }
            }

            return retdata;
        }
        

        /// <summary>
        /// ライトの宿題　履歴情報の読込
        /// </summary>
        /// <param name="fileFullPath"></param>
        /// <param name="bookCd"></param>
        /// <param name="homeworkKbn"></param>
        /// <returns></returns>
        public static HwkRirekiEntity ReadJsonForHwkHwkInfo(string fileFullPath, string bookCd, string homeworkKbn)
        {
            JsonHomeworkContent contents = null;
            HwkRirekiEntity retdata = null;

            var tFullPath = fileFullPath + ".json";
            if (File.Exists(tFullPath))
            {
                contents = Deserialize(ReadText(tFullPath));

                if (contents != null && contents.hwkInfo != null)
                {
                    for (int i = 0; i < contents.hwkInfo.Count; i++)
                    {
                        var hwkInfo = contents.hwkInfo[i];
                        if (hwkInfo.bookCd.Equals(bookCd) &&
                            hwkInfo.homeworkKbn.Equals(homeworkKbn))
                        {
                            // The detail file is read only for the matched entry. The detail
                            // reader returns null when that file is missing, so hwkDetail can be
                            // null even though the entry exists.
                            hwkInfo.hwkDetail = ReadJsonForHwkDetailInfo(fileFullPath, bookCd, homeworkKbn);
                            retdata = hwkInfo;
                            break;
                        }
                    }
                }
            }

            return retdata;
        }


        /// <summary>
        /// ライトの宿題　履歴情報の詳細情報の読込
        /// </summary>
        /// <param name="fileFullPath"></param>
        /// <param name="bookCd"></param>
        /// <param name="homeworkKbn"></param>
        /// <returns></returns>
        public static List<HwkTypeAEntity> ReadJsonForHwkDetailInfo(string fileFullPath, string bookCd, string homeworkKbn)
        {
            fileFullPath = fileFullPath + "_" + bookCd + "_" + homeworkKbn + ".json";
            JsonHomeworkDetailContent contents = null;
            List<HwkTypeAEntity> retdata = null;

            if (File.Exists(fileFullPath))
            {
                contents = DeserializeDetail(ReadText(fileFullPath));

                if (contents != null && contents.hwkDetail != null)
                {
                    retdata = contents.hwkDetail;
                }
            }

            return retdata;
        }
        //------------------------------


        public static string ReadText(string filePath)
        {
            return File.ReadAllText(filePath);
        }

        private static string Serialize(JsonHomeworkContent content)
        {
            return JsonConvert.SerializeObject(content);
        }
        /// <summary>
        /// Parse failures are caught and turned into an empty content object, so callers see empty
        /// data instead of an exception. File read errors come from ReadText, which is outside this
        /// try, so they still reach the caller.
        /// </summary>
        private static JsonHomeworkContent Deserialize(string text)
        {
            JsonHomeworkContent ret = null;
            try
            {
                ret = JsonConvert.DeserializeObject<JsonHomeworkContent>(text);
            }
            catch
            {
                ret = new JsonHomeworkContent();
            }
            return ret;
        }

        private static string SerializeDetail(JsonHomeworkDetailContent content)
        {
            return JsonConvert.SerializeObject(content);
        }
        private static JsonHomeworkDetailContent DeserializeDetail(string text)
        {
            JsonHomeworkDetailContent ret = null;
            try
            {
                ret = JsonConvert.DeserializeObject<JsonHomeworkDetailContent>(text);
            }
            catch
            {
                ret = new JsonHomeworkDetailContent();
            }
            return ret;
        }
    }
}
