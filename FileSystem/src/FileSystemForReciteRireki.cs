/*
 * Keeps study-review history in a main JSON file at the path plus ".json". That file holds a
 * newest-first list of groups, a limit, and the code of the currently selected group. Each group's
 * word list is kept in its own detail file named path_onlineGrpCd.json. Groups are matched by
 * countyCd and onlineGrpCd, and words by countyCd, onlineGrpCd, sectionBang and word. When a
 * group's word list is saved again, each word's stored reciteKbn is copied into the new list, and
 * group reads load the detail list back from its file.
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
    public class FileSystemForReciteRireki
    {
        /// <summary>
        /// Used as MaxCount only when a new main file is created.
        /// </summary>
        public static int RIREKI_MAX_COUNT_DEFAULT = 5;



        public static void WriteJsonForReciteRireki(string fileFullPath, ReciteGrpEntity rirekiData)
        {
            if (rirekiData == null) return;

            // Details are written to the group's own file first and then cleared. The main file
            // therefore never carries them, and the caller's entity has a null detailInfo after
            // this call.
            if (rirekiData.detailInfo != null && rirekiData.detailInfo.Count > 0)
            {
                WriteJsonForReciteDetailRireki(fileFullPath, rirekiData.onlineGrpCd, rirekiData.detailInfo);
            }
            rirekiData.detailInfo = null;

            JsonReciteContent contents = ReadJsonForReciteRireki(fileFullPath);
            if (contents == null)
            {
                contents = new JsonReciteContent();
                contents.MaxCount = RIREKI_MAX_COUNT_DEFAULT;
                contents.Rireki = new List<ReciteGrpEntity>();
            }

            // 県コード・グループコードが同じものがあったら更新する
            for (int i = contents.Rireki.Count - 1; i >= 0; i--)
            {
                if (rirekiData.countyCd.Equals(contents.Rireki[i].countyCd) &&
                    rirekiData.onlineGrpCd.Equals(contents.Rireki[i].onlineGrpCd))
                {
                    // An existing group is updated only when the new sectionInfo is present and
                    // either nothing is stored or the counts differ; otherwise nothing is written.
                    // In both cases the method returns without moving the group to the front.
                    if (rirekiData.sectionInfo != null && (contents.Rireki[i].sectionInfo == null || rirekiData.sectionInfo.Count != contents.Rireki[i].sectionInfo.Count))
                    {
                        contents.Rireki[i].sectionInfo = rirekiData.sectionInfo;
                        contents.Rireki[i].onlineGrpPic = rirekiData.onlineGrpPic;
                        contents.Rireki[i].onlineGrpType = rirekiData.onlineGrpType;
                        contents.Rireki[i].title = rirekiData.title;

                        var text = Serialize(contents);
                        File.WriteAllText(fileFullPath + ".json", text);
                    }
                    return;
                }
            }
            // A group not seen before goes to the front of the list.
            contents.Rireki.Insert(0, rirekiData);

            File.WriteAllText(fileFullPath + ".json", Serialize(contents));
        }


        public static void WriteJsonForReciteDetailRireki(string fileFullPath, string grpCd, List<ReciteDetailEntity> rirekiData)
        {
            if (rirekiData == null) return;

            // Example: path "r/user" and grpCd "G7" give "r/user_G7.json".
            fileFullPath = fileFullPath + "_" + grpCd + ".json";
            JsonReciteDetailContent contents = ReadJsonForReciteDetailRireki(fileFullPath);

            if (contents == null)
            {
                contents = new JsonReciteDetailContent();
            }

            // On the first save, or when the stored list is empty, the new list is stored without
            // merging.
            if (contents.detailInfo == null || contents.detailInfo.Count == 0)
            {
                contents.detailInfo = rirekiData;
            }
            else
            { 
                // 全体復習の単語は、以前取ったデータを引っかけてくる
                for (int j = 0; j < rirekiData.Count; j++)
                {
                    // For each incoming word, the stored list is searched from the end for the
                    // same county, group, section and word, and that entry's reciteKbn is copied
                    // over. Example: if the stored list has section "1" word "a" with a reciteKbn,
                    // an incoming list holding that word and a new word gets the stored value on
                    // the first and leaves the second as it came.
                    ReciteDetailEntity tmpInfo = rirekiData[j];
                    for (int i = contents.detailInfo.Count - 1; i >= 0; i--)
                    {
                        if (tmpInfo.countyCd.Equals(contents.detailInfo[i].countyCd) &&
                            tmpInfo.onlineGrpCd.Equals(contents.detailInfo[i].onlineGrpCd))
                        {
                            if (tmpInfo.sectionBang.Equals(contents.detailInfo[i].sectionBang) &&
                                tmpInfo.word.Equals(contents.detailInfo[i].word))
                            {
                                rirekiData[j].reciteKbn = contents.detailInfo[i].reciteKbn;
                                break;
                            }
                        }
                    }
                }

                // The incoming list replaces the stored one, so stored words missing from it are
                // dropped.
                contents.detailInfo = rirekiData;
            }

            var text = Serialize(contents);
            File.WriteAllText(fileFullPath, text);
        }


        public static JsonReciteContent ReadJsonForReciteRireki(string fileFullPath)
        {
            JsonReciteContent retdata = null;

            // This reader appends the extension, while ReadJsonForReciteDetailRireki expects a
            // path that already has it.
            fileFullPath += ".json";
            if (File.Exists(fileFullPath))
            {
                retdata = Deserialize(ReadText(fileFullPath));
            }
            return retdata;
        }

        private static JsonReciteDetailContent ReadJsonForReciteDetailRireki(string fileFullPath)
        {
            JsonReciteDetailContent retdata = null;

            if (File.Exists(fileFullPath))
            {
                retdata = DeserializeDetail(ReadText(fileFullPath));
            }
            return retdata;
        }


        /// <summary>
        /// 指定のグループコードの履歴情報を返す
        /// </summary>
        /// <returns></returns>
        public static ReciteGrpEntity GetReciteGrpInfo(string fileFullPath, string onlineGrpCd)
        {
            ReciteGrpEntity retdata = null;
            JsonReciteContent contents = ReadJsonForReciteRireki(fileFullPath);

            if (contents != null && contents.Rireki.Count > 0)
            {
                int iMax = contents.Rireki.Count;
                for (int i = 0; i < iMax; i++)
                {
                    // Matching uses onlineGrpCd alone and ignores countyCd.
                    if (onlineGrpCd.Equals(contents.Rireki[i].onlineGrpCd))
                    {
                        retdata = contents.Rireki[i];
                        break;
                    }
                }

                // If no group matches, the front entry, which is the most recently inserted group,
                // is returned instead. A non-null result therefore does not mean the requested
                // group exists.
                if (retdata == null) retdata = contents.Rireki[0];
            }

            if (retdata != null)
            {
                // Details are loaded for the group actually returned, which can differ from
                // onlineGrpCd after the fallback.
                retdata.detailInfo = GetReciteDetailInfo(fileFullPath, retdata.onlineGrpCd);
            }

            return retdata;
        }


        /// <summary>
        /// 指定のグループコードの詳細履歴情報を返す
        /// </summary>
        /// <returns></returns>
        public static List<ReciteDetailEntity> GetReciteDetailInfo(string fileFullPath, string onlineGrpCd)
        {
            List<ReciteDetailEntity> retdata = null;
            fileFullPath = fileFullPath + "_" + onlineGrpCd + ".json";
            JsonReciteDetailContent contents = ReadJsonForReciteDetailRireki(fileFullPath);

            if (contents != null)
            {
                retdata = contents.detailInfo;
            }

            return retdata;
        }



        /// <summary>
        /// ReciteGrpCd 今選んでいるグループ
        /// </summary>
        /// <param name="fileFullPath"></param>
        /// <returns></returns>
        public static string GetReciteGrpCd(string fileFullPath)
        {
            string grpCd = string.Empty;
            JsonReciteContent contents = ReadJsonForReciteRireki(fileFullPath);

            // The choice falls through in order: the stored selected code, then the front group's
            // code, then an empty string.
            if (contents != null && !string.IsNullOrEmpty(contents.ReciteGrpCd))
            {
                grpCd = contents.ReciteGrpCd;
            }
            else if (contents != null && contents.Rireki.Count > 0)
            {
                grpCd = contents.Rireki[0].onlineGrpCd;
            }

            return grpCd;
        }


        public static void SetReciteGrpCd(string fileFullPath, string grpCd)
        {
            JsonReciteContent contents = ReadJsonForReciteRireki(fileFullPath);

            if (contents == null)
            {
                contents = new JsonReciteContent();
                contents.MaxCount = RIREKI_MAX_COUNT_DEFAULT;
                contents.Rireki = new List<ReciteGrpEntity>();
            }

            contents.ReciteGrpCd = grpCd;

            var text = Serialize(contents);
            File.WriteAllText(fileFullPath + ".json", text);
        }

        public static void SetReciteKbnForDetailRireki(string fileFullPath, ReciteGrpEntity rirekiData,
                                                       ReciteDetailEntity entity, string reciteKbn)
        {
            fileFullPath = fileFullPath + "_" + rirekiData.onlineGrpCd + ".json";
            JsonReciteDetailContent contents = ReadJsonForReciteDetailRireki(fileFullPath);

            // Without a detail file there is no word to mark, so the method returns without
            // creating one.
            if (contents == null)
            {
                contents = new JsonReciteDetailContent();
                return;
            }

            int iMax = contents.detailInfo.Count;
            // Only the first matching word is changed, and the file is written only when such a
            // match is found.
            for (int i = 0; i < iMax; i++)
            {
                if (entity.countyCd.Equals(contents.detailInfo[i].countyCd) &&
                    entity.onlineGrpCd.Equals(contents.detailInfo[i].onlineGrpCd))
                {
                    if (entity.sectionBang.Equals(contents.detailInfo[i].sectionBang) &&
                        entity.word.Equals(contents.detailInfo[i].word))
                    {
                        // 変更！！
                        contents.detailInfo[i].reciteKbn = reciteKbn;

                        var text = Serialize(contents);
                        File.WriteAllText(fileFullPath, text);
                        break;
                    }
                }
            }
        }


        /// <summary>
        /// Does the same merge as the other WriteJsonForReciteDetailRireki, but takes the group
        /// code from rirekiData and creates the file with the given list when none exists.
        /// </summary>
        public static void WriteJsonForReciteDetailRireki(string fileFullPath, ReciteGrpEntity rirekiData,
                          List<ReciteDetailEntity> detailList)
        {
            if (detailList == null || rirekiData == null) return;

            fileFullPath = fileFullPath + "_" + rirekiData.onlineGrpCd + ".json";
            JsonReciteDetailContent contents = ReadJsonForReciteDetailRireki(fileFullPath);

            if (contents == null)
            {
                contents = new JsonReciteDetailContent();

                contents.detailInfo = detailList;
            }
            else if (contents.detailInfo == null)
            {
                contents.detailInfo = detailList;
            }
            else
            {
                // The stored list is scanned from the start here, so when a word is stored twice
                // the first copy's reciteKbn is used.
                int iCount = detailList.Count;
                for (int i = 0; i < iCount; i++)
                {
                    foreach (var info in contents.detailInfo)
                    {
                        if (detailList[i].countyCd.Equals(info.countyCd) &&
                            detailList[i].onlineGrpCd.Equals(info.onlineGrpCd))
                        {
                            if (detailList[i].sectionBang.Equals(info.sectionBang) &&
                                detailList[i].word.Equals(info.word))
                            {
                                detailList[i].reciteKbn = info.reciteKbn;
                                break;
                            }
                        }
                    }
                }
                contents.detailInfo = detailList;
            }

            var text = Serialize(contents);
            File.WriteAllText(fileFullPath, text);
        }




        /// <summary>
        /// Keeps only the history groups found in listOfGrpInfo, matched by countyCd and
        /// onlineGrpCd, and writes the file only when something was removed. The detail files of
        /// removed groups are not touched.
        /// </summary>
        public static void ClearOldReciteRireki(string fileFullPath, 
                                                List<ReciteGrpEntity> listOfGrpInfo)
        {
            JsonReciteContent contents = ReadJsonForReciteRireki(fileFullPath);

            if (contents == null)
            {
                contents = new JsonReciteContent();
                contents.MaxCount = RIREKI_MAX_COUNT_DEFAULT;
                contents.Rireki = new List<ReciteGrpEntity>();
                // With no main file there is nothing to clear, and no file is written.
                return;
            }

            int iCount = contents.Rireki.Count;
            listOfGrpInfo = new List<ReciteGrpEntity>(listOfGrpInfo);  // 呼び出し元のリストは減らさない

            for (int i = iCount - 1; i >= 0; i--)
            {
                var rirekiEntity = contents.Rireki[i];

                bool bFlag = false;
                foreach (var grpInfo in listOfGrpInfo)
                {
                    if (rirekiEntity.countyCd.Equals(grpInfo.countyCd) &&
                        rirekiEntity.onlineGrpCd.Equals(grpInfo.onlineGrpCd))
                    {
                        bFlag = true;
                        // Taking the matched group out of the copy lets it keep only one history
                        // entry. Example: history [G1, G2, G1] with list [G1] keeps the last G1 in
                        // the backward scan and removes G2. The first G1 is then also removed
                        // because the copy is empty, leaving [G1].
                        listOfGrpInfo.Remove(grpInfo);
                        break;
                    }
                }

                if (!bFlag)
                {
                    contents.Rireki.RemoveAt(i);
                }
            }

            // Comparing against the starting count skips the write when every group was kept.
            if (iCount != contents.Rireki.Count)
            {
                var text = Serialize(contents);
                fileFullPath = fileFullPath + ".json";
                File.WriteAllText(fileFullPath, text);
            }
        }



        /// <summary>
        /// 復習モードの履歴情報
        /// </summary>
        /// <param name="fileFullPath"></param>
        /// <param name="rirekiData"></param>
        /// <param name="startMode"></param>
        /// <param name="word"></param>
        public static void SetCurrentWordForRireki(string fileFullPath, 
                           ReciteGrpEntity rirekiData, string startMode, string word)
        {
            JsonReciteContent contents = ReadJsonForReciteRireki(fileFullPath);

            if (contents == null)
            {
                contents = new JsonReciteContent();
                contents.MaxCount = RIREKI_MAX_COUNT_DEFAULT;
                contents.Rireki = new List<ReciteGrpEntity>();
                // With no main file there is no group to update, and nothing is written.
                return;
            }

            int iCount = contents.Rireki.Count;

            for (int i = 0; i < iCount; i++)
            {
                if (rirekiData.countyCd.Equals(contents.Rireki[i].countyCd) &&
                    rirekiData.onlineGrpCd.Equals(contents.Rireki[i].onlineGrpCd))
                {
                    // startMode picks the saved word to set: "recite_jun" sets reviewWordForAll,
                    // "recite_unfinish" sets reviewWordForNama and "recite_settled" sets
                    // reviewWordForZumi. "recite_random" returns without writing, and any other
                    // mode rewrites the file unchanged.
                    if ("recite_jun".Equals(startMode))
                    {
                        contents.Rireki[i].reviewWordForAll = word;
                    }
                    else if ("recite_random".Equals(startMode))
                    {
                        return;
                    }
                    else if ("recite_unfinish".Equals(startMode))
                    {
                        contents.Rireki[i].reviewWordForNama = word;
                    }
                    else if ("recite_settled".Equals(startMode))
                    {
                        contents.Rireki[i].reviewWordForZumi = word;
                    }

                    var text = Serialize(contents);
                    File.WriteAllText(fileFullPath + ".json", text);

                    break;
                }
            }
        }


        public static string ReadText(string filePath)
        {
            return File.ReadAllText(filePath);
        }

        /// <summary>
        /// Takes object so that the main and the detail content types share one serializer.
        /// </summary>
        private static string Serialize(object content)
        {
            return JsonConvert.SerializeObject(content);
        }
        private static JsonReciteContent Deserialize(string text)
        {
            return JsonConvert.DeserializeObject<JsonReciteContent>(text);
        }

        private static JsonReciteDetailContent DeserializeDetail(string text)
        {
            return JsonConvert.DeserializeObject<JsonReciteDetailContent>(text);
        }

    }
}
