/*
 * Gathers values the rest of the app uses by name: two store link prefixes, a long run of integer
 * constants grouped by screen prefix, and file paths under the personal folder. The integers are
 * const, so their values are copied into every caller at compile time, and changing one means
 * rebuilding those callers. The links and paths are ordinary static fields. They get their values
 * when the class is first touched and can be reassigned at runtime. Nothing here performs work; it
 * only supplies values.
 */
using System;

using Android.OS;

namespace LorlaLix
{
    public class CommonFileNameConst
    {
        /// <summary>
        /// Ends at the "id=" parameter with no value after it. It only forms a complete link once a
        /// value is appended.
        /// </summary>
        public static string LINK_ANDROID_SHOP = "market://details?id=";
        /// <summary>
        /// Unlike the first link, this one already carries a full query value.
        /// </summary>
        public static string LINK_ANDROID_SHOP_CHINA = "https://a.app.qq.com/o/simple.jsp?pkgname=jp.talvetix.dushu";

        /// <summary>
        /// Each integer below is used only through its name. Nothing here checks that the values
        /// are distinct.
        /// </summary>
        public const int SPLASH_LOGO = 2131165618;

        public const int BOOK_PIC_DEFAULT = 2131165513;

        /// <summary>
        /// Names are grouped by prefix: DEFAULT_, BOOK_PIC_, IMAGE_ and its sub-prefixes such as
        /// MAP, TOOLBAR, SET and HWK. Moving a line between groups does not change its value.
        /// </summary>
        public const int DEFAULT_UP_ARROW = 2131165297;
        public const int DEFAULT_LOADING_VIDEO = 2131165294;
        public const int DEFAULT_ONLINEV_ALL = 2131165295;
        public const int DEFAULT_START_VIDEO = 2131165296;

        public const int IMAGE_LOOP_MODE = 2131165516;
        public const int IMAGE_AUDIO_PLAY = 2131165279;
        public const int IMAGE_AUDIO_PAUSE = 2131165278;

        public const int IMAGE_VIDEO_ON = 2131165633;

        public const int IMAGE_BTN_DOWNLOAD = 2131165289;
        public const int IMAGE_BTN_DOWNLOADED = 2131165290;
        public const int IMAGE_BTN_DOWNLOADING = 2131165291;
        public const int IMAGE_BTN_DOWNLOADING_1 = 2131165292;
        public const int IMAGE_BTN_DOWNLOADING_2 = 2131165293;

        /// <summary>
        /// IMAGE_VIDEO_CLOSE further down holds this same value, so comparing a value against these
        /// two names cannot tell them apart.
        /// </summary>
        public const int IMAGE_VIEW_CLOSE = 2131165288;

        public const int IMAGE_DETAIL_VIEW_ARRAY_LEFT_ABLE = 2131165274;
        public const int IMAGE_DETAIL_VIEW_ARRAY_LEFT_ENABLE = 2131165275;
        public const int IMAGE_DETAIL_VIEW_ARRAY_RIGHT_ABLE = 2131165276;
        public const int IMAGE_DETAIL_VIEW_ARRAY_RIGHT_ENABLE = 2131165277;
        
        public const int IMAGE_CAMERA_SCAN = 2131165579;
        public const int IMAGE_CAMERA_SCAN_BAR = 2131165581;

        /// <summary>
        /// Same value as IMAGE_VIEW_CLOSE above.
        /// </summary>
        public const int IMAGE_VIDEO_CLOSE = 2131165288;
       
        public const int IMAGE_MAP_MYLOC = 2131165519;
        public const int IMAGE_MAP_NOTIFICATION = 2131165521;
        public const int IMAGE_MAP_MYPOS = 2131165520;
        public const int IMAGE_MAP_USERADD = 2131165524;
        public const int IMAGE_MAP_USERSEARCH = 2131165525;
        public const int IMAGE_MAP_TOLOCATION = 2131165523;
        public const int IMAGE_MAP_LOCATIONCANCEL = 2131165518;
        public const int IMAGE_MAP_REREGISTER = 2131165522;
        public const int IMAGE_MAP_DELETEUSER = 2131165517;
       
        /// <summary>
        /// Toolbar entries come in pairs, a plain name and a _SEL name, for each of MY, ONLINEV,
        /// HOME, BOOKSHOP and OTHER. Adding a tab means adding both members of its pair.
        /// </summary>
        public const int IMAGE_TOOLBAR_MY = 2131165623;
        public const int IMAGE_TOOLBAR_MY_SEL = 2131165624;
        public const int IMAGE_TOOLBAR_ONLINEV = 2131165625;
        public const int IMAGE_TOOLBAR_ONLINEV_SEL = 2131165626;
        public const int IMAGE_TOOLBAR_HOME = 2131165621;
        public const int IMAGE_TOOLBAR_HOME_SEL = 2131165622;
        public const int IMAGE_TOOLBAR_BOOKSHOP = 2131165619;
        public const int IMAGE_TOOLBAR_BOOKSHOP_SEL = 2131165620;
        public const int IMAGE_TOOLBAR_OTHER = 2131165627;
        public const int IMAGE_TOOLBAR_OTHER_SEL = 2131165628;
       
        public const int IMAGE_SCAN_YQR = 2131165580;
        public const int IMAGE_OPEN_FOLDER = 2131165571;
        public const int IMAGE_FOR_RIREKI = 2131165306;

        public const int BOOK_PIC_FOR_DELETE = 2131165283;
        public const int BOOK_PIC_FOR_NEW = 2131165284;
        public const int BOOK_PIC_FOR_OKINIIRI = 2131165287;
        public const int BOOK_PIC_FOR_BUY = 2131165285;
        public const int BOOK_PIC_FOR_SALE = 2131165286;

        public const int IMAGE_MY_DEFAULT_FACE = 2131165549;
        public const int IMAGE_MY_DEFAULT_BTN = 2131165548;

        public const int IMAGE_MY_INFORMATION = 2131165551;
        public const int IMAGE_MY_SETTING = 2131165553;
        public const int IMAGE_MY_REGISTER = 2131165556;
        public const int IMAGE_MY_VERSION = 2131165554;
        public const int IMAGE_MY_VERSION_NEW = 2131165555;
        public const int IMAGE_MY_PRIVACY = 2131165552;
        public const int IMAGE_MY_ABOUTUS = 2131165550;
        
        public const int IMAGE_OTHER_MAP = 2131165575;
        public const int IMAGE_OTHER_DIC = 2131165573;
        public const int IMAGE_OTHER_TRANS = 2131165577;
        public const int IMAGE_OTHER_HOMEWORK = 2131165574;
        public const int IMAGE_OTHER_RECITE = 2131165576;

        public const int IMAGE_ONLINEV_LIST_VIDEO = 2131165570;

        public const int IMAGE_GO_RIGHT = 2131165304;

        public const int IMAGE_RECITE_SET_BG = 2131165583;
        public const int IMAGE_RECITE_SET_LIST_PIC = 2131165586;
        public const int IMAGE_RECITE_SET_LIST_ALL_NO = 2131165584;
        public const int IMAGE_RECITE_SET_LIST_RANDOM = 2131165587;
        public const int IMAGE_RECITE_SET_LIST_ALL_OK = 2131165585;
        public const int IMAGE_RECITE_SET_OTHER = 2131165588;
        public const int IMAGE_IS_SELECT = 2131165582;

        public const int IMAGE_VIEW_RETURN = 2131165599;
       
        /// <summary>
        /// Two members of this group start with SET_PIC_ instead of IMAGE_SET_, and
        /// SET_PIC_NOTIFICATION below does the same. Callers must use these exact names.
        /// </summary>
        public const int SET_PIC_INFORMATION = 2131165594;
        public const int SET_PIC_SETTING = 2131165600;
        public const int IMAGE_SET_HELP = 2131165593;
        public const int IMAGE_SET_FEEDBACK = 2131165592;
        public const int IMAGE_SET_PRIVACY = 2131165597;
        public const int IMAGE_SET_NOTIFICATION = 2131165596;
        public const int IMAGE_SET_LANGUAGE = 2131165595;
        public const int IMAGE_SET_VERSION = 2131165604;
        public const int IMAGE_SET_ABOUTUS = 2131165589;
        public const int IMAGE_SET_DICRIREKI = 2131165590;
        public const int IMAGE_SET_DICSELECT = 2131165591;
        public const int IMAGE_SET_TRANS_RECORD_01 = 2131165602;
        public const int IMAGE_SET_TRANS_RECORD_02 = 2131165603;
        public const int IMAGE_SET_TRANS_AGAIN = 2131165601;
        public const int IMAGE_SET_READ_AGAIN = 2131165598;

        public const int IMAGE_SETDETAIL_ANSCOUNT = 2131165605;
        public const int IMAGE_SETDETAIL_TIME = 2131165616;
        public const int IMAGE_SETDETAIL_GROUP = 2131165607;
        public const int SET_PIC_NOTIFICATION = 2131165609;
        public const int IMAGE_SETDETAIL_OTHER = 2131165610;
        public const int IMAGE_SETDETAIL_RECITE_NAMA = 2131165612;
        public const int IMAGE_SETDETAIL_RECITE_MI = 2131165611;
        public const int IMAGE_SETDETAIL_RECITE_ZUMI = 2131165615;
        public const int IMAGE_SETDETAIL_RECITE_SELECT = 2131165614;
        public const int IMAGE_SETDETAIL_HELP = 2131165608;
        public const int IMAGE_SETDETAIL_FEEDBACK = 2131165606;
        public const int IMAGE_SETDETAIL_RECITE_NO_SELECT = 2131165613;
        public const int IMAGE_SETINFO_REPORT = 2131165617;

        public const int IMAGE_HWK_BTN_BOOKLIST = 2131165312;
        public const int IMAGE_HWK_BG_BOOK = 2131165307;
        public const int IMAGE_HWK_BG_GREEN = 2131165310;
        public const int IMAGE_HWK_BG_BOOK_LIST = 2131165308;
        public const int IMAGE_HWK_BG_BOOK_LIST_HEAD = 2131165309;
        public const int IMAGE_HWK_BTN_BACK = 2131165311;

        /// <summary>
        /// Several HWKDETAIL values form toggle pairs: SOUNDON and SOUNDOFF, LVL_SEL and
        /// LVL_NOTSEL, YES and NO, LEFT and RIGHT.
        /// </summary>
        public const int IMAGE_HWKDETAIL_BTN_CONTINUE = 2131165315;
        public const int IMAGE_HWKDETAIL_HEAD_YOU = 2131165328;
        public const int IMAGE_HWKDETAIL_HEAD_ME = 2131165327;
        public const int IMAGE_HWKDETAIL_HAND_MEOK = 2131165324;
        public const int IMAGE_HWKDETAIL_HAND_MENO = 2131165323;
        public const int IMAGE_HWKDETAIL_HAND_YOU = 2131165325;
        public const int IMAGE_HWKDETAIL_HAND_YOUOK = 2131165326;
        public const int IMAGE_HWKDETAIL_BTN_LVL_SEL = 2131165330;
        public const int IMAGE_HWKDETAIL_BTN_LVL_NOTSEL = 2131165329;
        public const int IMAGE_HWKDETAIL_BTN_SUBMIT = 2131165322;
        public const int IMAGE_HWKDETAIL_BG_KRT = 2131165313;
        public const int IMAGE_HWKDETAIL_BTN_SOUNDON = 2131165321;
        public const int IMAGE_HWKDETAIL_BTN_SOUNDOFF = 2131165320;
        public const int IMAGE_HWKDETAIL_BTN_RETURN = 2131165317;
        public const int IMAGE_HWKDETAIL_BTN_SETTING = 2131165319;
        public const int IMAGE_HWKDETAIL_NO = 2131165331;
        public const int IMAGE_HWKDETAIL_YES = 2131165332;
        public const int IMAGE_HWKDETAIL_BTN_RIGHT = 2131165318;
        public const int IMAGE_HWKDETAIL_BTN_LEFT = 2131165316;
        public const int IMAGE_HWKDETAIL_BTN_CONTENT = 2131165314;

        /// <summary>
        /// Resolved once, from SpecialFolder.Personal, when the class is first used. Each path
        /// below is a copy made by concatenation at that moment, so assigning a new value here
        /// later does not change any of them.
        /// </summary>
        public static string BASE_PERSONAL_PATH = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
        /// <summary>
        /// Static field initializers run in textual order, so BASE_PERSONAL_PATH must stay above
        /// these lines. If it were moved below, it would still be null here, and each path would
        /// shrink to its bare suffix, such as "/userinfo.json".
        /// </summary>
        public static string JSON_PATH_USER = BASE_PERSONAL_PATH + "/userinfo.json";
        public static string JSON_PATH_HOMEWORK = BASE_PERSONAL_PATH + "/homework";
        /// <summary>
        /// Entries that end in an underscore, or have no extension, are not full file names on
        /// their own, unlike the .json entries.
        /// </summary>
        public static string JSON_PATH_RIREKI = BASE_PERSONAL_PATH + "/rireki_";
        public static string JSON_PATH_KEY_RIREKI = BASE_PERSONAL_PATH + "/key_rireki";
        public static string JSON_PATH_BOOK_RIREKI = BASE_PERSONAL_PATH + "/book_rireki_";
        public static string JSON_PATH_ONLINEV_RIREKI = BASE_PERSONAL_PATH + "/onlinev_rireki_";
        public static string JSON_PATH_TOOLS_RIREKI = BASE_PERSONAL_PATH + "/tools_rireki.json";
        public static string JSON_PATH_DICRIREKI = BASE_PERSONAL_PATH + "/dic_rireki.json";
        public static string JSON_PATH_DICTYPE = BASE_PERSONAL_PATH + "/dic_type.json";
        public static string JSON_PATH_NOTIFICATION = BASE_PERSONAL_PATH + "/notification.json";
        public static string JSON_PATH_RECITE_RIREKI = BASE_PERSONAL_PATH + "/recite_rireki";
       
    }
}
