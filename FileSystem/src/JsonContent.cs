/*
 * Plain container types that give JSON files their shape: each wraps one or more lists of entity
 * records, often beside a MaxCount and sometimes a UserID, and none holds logic. Under name-based
 * serialization their property names, lowercase ones included, are the JSON keys, so renaming a
 * property changes the file format.
 */
using System.Collections.Generic;

namespace FileSystem
{
    public class JsonContent
    {
        public string UserID { get; set; }
        public int MaxCount { get; set; }
        public List<BookRirekiEntity> Rireki { get; set; }
    }

    public class JsonDicContent
    {
        public int MaxCount { get; set; }
        public List<DicRirekiEntity> Rireki { get; set; }
    }

    /// <summary>
    /// Holds the list of dictionary types together with two integer selections kept as plain ints.
    /// </summary>
    public class JsonDicTypeContent
    {
        public List<DictionaryTypeEntity> Types { get; set; }
        public int typeForDic { get; set; }
        public int typeForTrans { get; set; }
    }

    /// <summary>
    /// Groups one book's BookMastInfoEntity with its homework record list and setup list, so all
    /// three are saved and loaded together.
    /// </summary>
    public class JsonHomeworkContent
    {
        public BookMastInfoEntity BookInfo { get; set; }

        public List<HwkRirekiEntity> hwkInfo { get; set; }

        public List<HwkSetupEntity> setupInfo { get; set; }
    }

    public class JsonHomeworkDetailContent
    {
        public List<HwkTypeAEntity> hwkDetail { get; set; }
    }

    public class JsonKeyInfoContent
    {
        public List<KeyInfoEntity> Rireki { get; set; }
    }

    public class JsonMyWordContent
    {
        public int MaxCount { get; set; }
        public List<MyWordRirekiEntity> Rireki { get; set; }
    }

    public class JsonNotiContent
    {
        public int MaxCount { get; set; }
        public List<NotificationEntity> Rireki { get; set; }
    }

    public class JsonOnlinevContent
    {
        public string UserID { get; set; }
        public int MaxCount { get; set; }
        public List<OnlinevDetailEntity> Rireki { get; set; }
    }

    /// <summary>
    /// ReciteGrpCd is a single value stored beside the list rather than inside its entries.
    /// </summary>
    public class JsonReciteContent
    {
        public int MaxCount { get; set; }

        public string ReciteGrpCd { get; set; }

        public List<ReciteGrpEntity> Rireki { get; set; }
    }

    public class JsonReciteDetailContent
    {
        public List<ReciteDetailEntity> detailInfo { get; set; }
    }

    public class JsonToolsContent
    {
        public int MaxCount { get; set; }
        public List<ToolsEntity> Rireki { get; set; }
    }
}
