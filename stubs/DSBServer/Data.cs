// DSB バックエンドの代替（本物ではない）: the in-memory state of the replacement DSB backend, as data.json holds it.
// The entities are the app's own classes (001 CommonTool, 002 FileSystem), so the JSON field names are the ones the app reads.
using System.Collections.Generic;
using CommonTool;
using FileSystem;

namespace DSBServer
{
    /// <summary>
    /// サーバーの状態（起動時に data.json から読み、書き込み系の操作で変わる）
    /// </summary>
    public class Data
    {
        /// <summary>応答の ctx.countryCd（アプリの Common.Country になる）</summary>
        public int countryCd;
        /// <summary>OS 区分（"1" iOS, "2" Android）→ 最新バージョン</summary>
        public Dictionary<string, string> version = new Dictionary<string, string>();
        public PrivacyPolicyEntity privacyPolicy;
        public PageIsWebEntity pageIsWeb;

        // User
        public List<UserInfoEntity> users = new List<UserInfoEntity>();
        public List<GPSUserEntity> gpsUsers = new List<GPSUserEntity>();
        public Dictionary<string, LocationEntity> locations = new Dictionary<string, LocationEntity>();
        public List<Terminal> terminals = new List<Terminal>();

        // Set
        public List<FeedbackEntity> feedbacks = new List<FeedbackEntity>();
        public List<FeedbackAnsEntity> feedbackAnswers = new List<FeedbackAnsEntity>();
        public List<HelpEntity> help = new List<HelpEntity>();
        public List<NotificationEntity> notifications = new List<NotificationEntity>();

        // Book
        public List<BookMastInfoEntity> books = new List<BookMastInfoEntity>();
        /// <summary>言語 (Zh/En/Ja) → 本屋に並ぶ bookCd</summary>
        public Dictionary<string, List<string>> shopByLang = new Dictionary<string, List<string>>();
        /// <summary>言語 → おすすめの bookCd</summary>
        public Dictionary<string, List<string>> recommendByLang = new Dictionary<string, List<string>>();
        public List<SectionDetailEntity> sections = new List<SectionDetailEntity>();
        public List<DetailInfoEntity> details = new List<DetailInfoEntity>();
        public List<DetailImgInfoEntity> items = new List<DetailImgInfoEntity>();

        // Hwk
        public List<HwkTypeInfoEntity> hwkTypes = new List<HwkTypeInfoEntity>();
        public List<HwkTypeAEntity> hwkA = new List<HwkTypeAEntity>();
        public List<HwkBSection> hwkB = new List<HwkBSection>();
        public List<ReciteGrpEntity> reciteGrps = new List<ReciteGrpEntity>();
        public List<ReciteDetailEntity> reciteWords = new List<ReciteDetailEntity>();

        // Onv
        public List<OnlinevGrpEntity> onvGrps = new List<OnlinevGrpEntity>();
        public List<OnlinevSectionEntity> onvSections = new List<OnlinevSectionEntity>();
        public List<OnlinevDetailEntity> onvDetails = new List<OnlinevDetailEntity>();

        // Html
        public List<DictionaryTypeEntity> dicTypes = new List<DictionaryTypeEntity>();
        /// <summary>辞書の見出し語（dicType = TransLang コードごと）</summary>
        public List<DicSearchedInfoEntity> dictionary = new List<DicSearchedInfoEntity>();
    }

    /// <summary>宿題 B（カルタ）の一課分のカード</summary>
    public class HwkBSection
    {
        public string bookCd;
        public string homeworkKbn;
        public int sectionBang;
        public string snTitle;
        public List<HwkTypeBEntity> cards = new List<HwkTypeBEntity>();
    }

    /// <summary>端末（setBaseTerminal で登録）</summary>
    public class Terminal
    {
        public string agencyId;
        public string facilityNo;
        public string blandMei;
        public string modelMei;
        public string userId;
        public string updateDt;
    }
}
