namespace CommonTool
{
    using System;

    /// <summary>
    /// Members marked const are compiled into every assembly that reads them, so changing a value
    /// means rebuilding those callers too. The static fields (INTERVAL and the media suffixes) are
    /// read at runtime and can be reassigned by any code.
    /// </summary>
    public class CommonConst
    {
        /// <summary>
        /// This is a mutable static field, not a constant, so any caller can change it for the
        /// whole process.
        /// </summary>
        public static float INTERVAL = 20f;

        /// <summary>
        /// These language codes are compared as exact strings, so the case of each value matters.
        /// </summary>
        public const String LANG_CHINESE = "Zh";
        public const String LANG_ENGLISH = "En";
        public const String LANG_JAPANESE = "Ja";

        //总价值数
        public const int FACILITY_VALUE_EASY = 5000;
        //总价值数
        public const int FACILITY_VALUE_NORMAL = 3500;
        //总价值数
        public const int FACILITY_VALUE_DIFF = 2300;

        /// <summary>
        /// 开始页面（0）
        /// </summary>
        public const String START_WITH_MY = "0";
        /// <summary>
        /// 开始页面（1）
        /// </summary>
        public const String START_WITH_ONLINEV = "1";
        /// <summary>
        /// 开始页面（2）
        /// </summary>
        public const String START_WITH_HOME = "2";
        /// <summary>
        /// 开始页面（3）
        /// </summary>
        public const String START_WITH_BOOKSHOP = "3";
        /// <summary>
        /// 开始页面（4）
        /// </summary>
        public const String START_WITH_OTHER = "4";

        /// <summary>
        /// 背诵完成状况（0）
        /// </summary>
        public const String RECITE_KBN_MI = "0";
        /// <summary>
        /// 背诵完成状况（1）
        /// </summary>
        public const String RECITE_KBN_ZIMI = "1";
        /// <summary>
        /// 背诵完成状况（2）
        /// </summary>
        public const String RECITE_KBN_NAMA = "2";



        /// <summary>
        /// 开始画面显示时间
        /// </summary>
        public const Double SCREEN_LAUNCH_TIME = 3000D;

        /// <summary>
        /// 斜杠（/）
        /// </summary>
        public const String SLASH = "/";

        /// <summary>
        /// 作业本启动来源 - 1.首页活学AI 作业本 点击图片进入
        /// </summary>
        public const String HOME_SCAN_FROM_PIC = "0";

        /// <summary>
        /// 启动画面（START）
        /// </summary>
        public const String SCREEN_TYPE_START = "START";
        /// <summary>
        /// 启动画面（DETAIL）
        /// </summary>
        public const String SCREEN_TYPE_DETAIL = "DETAIL";
        /// <summary>
        /// 系统（IOS）
        /// </summary>
        public const String VERSION_FOR_IOS = "1";
        /// <summary>
        /// 系统（安卓）
        /// </summary>
        public const String VERSION_FOR_ANDROID = "2";

        /// <summary>
        /// 画面模式 - 0.Create(新规）
        /// </summary>
        public const String VIEW_MODE_CREATE = "0";
        /// <summary>
        /// 画面模式 - 1.Resume(复归）
        /// </summary>
        public const String VIEW_MODE_RESUME = "1";
        /// <summary>
        /// 画面模式 - 2.Pause(暂停）
        /// </summary>
        public const String VIEW_MODE_PAUSE = "2";
        /// <summary>
        /// 画面模式 - 3.Destroy(释放）
        /// </summary>
        public const String VIEW_MODE_DESTROY = "3";

        /// <summary>
        /// 课文ID（0.All）
        /// </summary>
        public const String VIEW_SECTION_ALL = "0";

        /// <summary>
        /// Book种类(00.全部）
        /// </summary>
        public const String BOOK_TYPE_ALL = "00";

        /// <summary>
        /// 从用户中心页面返回上一级页面事件 - By Logout
        /// </summary>
        public const String BACK_BY_LOGOUT = "logout";
        /// <summary>
        /// 从用户中心页面返回上一级页面事件 - By ChgLang
        /// </summary>
        public const String BACK_BY_CHGLANG = "chglang";

        /// <summary>
        /// 从用户中心页面返回上一级页面事件 - By FeedBack
        /// </summary>
        public const String BACK_BY_FEEDBACK = "feedback";

        /// <summary>
        /// 从用户中心页面返回上一级页面事件 - By ChangeNotification
        /// </summary>
        public const String BACK_BY_CHGNOTIFICATION = "notification";

        /// <summary>
        /// 从用户中心页面返回上一级页面事件 - By ChangeUserInfo
        /// </summary>
        public const String BACK_BY_CHGUSERINFO = "chguserinfo";

        /// <summary>
        /// 从用户中心页面返回上一级页面事件 - By ReciteDetail
        /// </summary>
        public const String BACK_BY_RECITEDETAIL = "recitedetail";

        /// <summary>
        /// 从用户中心页面返回上一级页面事件 - By Onlinev
        /// </summary>
        public const String BACK_BY_ONLINEV = "onlinev";

        /// <summary>
        /// 从用户中心页面返回上一级页面事件 - By Book
        /// </summary>
        public const String BACK_BY_BOOK = "book";

        /// <summary>
        /// FeedBack启动类别（0.查看意见反馈）
        /// </summary>
        public const String START_FOR_READ_FEEDBACK = "0";
        /// <summary>
        /// FeedBack启动类别（1.编辑意见反馈）
        /// </summary>
        public const String START_FOR_WRITE_FEEDBACK = "1";
        /// <summary>
        /// FeedBack启动类别（2.设置帮助）
        /// </summary>
        public const String START_FOR_SET_HELP = "2";
        /// <summary>
        /// 课文自动播放（0.不自动播放）
        /// </summary>
        public const String AUTO_PLAY_NO = "0";
        /// <summary>
        /// 课文自动播放（1.自动播放）
        /// </summary>
        public const String AUTO_PLAY_YES = "1";
        /// <summary>
        /// 在线课堂审核フラグ（0.未通过）
        /// </summary>
        public const String APPROVE_KBN_0 = "0";
        /// <summary>
        /// 在线课堂审核フラグ（1.已通过）
        /// </summary>
        public const String APPROVE_KBN_1 = "1";
        /// <summary>
        /// 在线课堂审核フラグ（2.审核中）
        /// </summary>
        public const String APPROVE_KBN_2 = "2";
        /// <summary>
        /// 公开设置フラグ（0.公开）
        /// </summary>
        public const String OPEN_KBN_0 = "0";
        /// <summary>
        /// 公开设置フラグ（1.非公开）
        /// </summary>
        public const String OPEN_KBN_1 = "1";
        /// <summary>
        /// 地图位置共有（0.不显示）
        /// </summary>
        public const String POS_SHARE_KBN_0 = "0";
        /// <summary>
        /// 地图位置共有（1.显示）
        /// </summary>
        public const String POS_SHARE_KBN_1 = "1";
        /// <summary>
        /// 地图位置共有（2.和老师共用）
        /// </summary>
        public const String POS_SHARE_KBN_2 = "2";
        /// <summary>
        /// 地图位置共有（3.和群体共用）
        /// </summary>
        public const String POS_SHARE_KBN_3 = "3";
        /// <summary>
        /// BookKbn-0-查看电子书
        /// </summary>
        public const String BOOK_VIEW_KBN_0 = "0";
        /// <summary>
        /// BookKbn-1-查看漫画书
        /// </summary>
        public const String BOOK_VIEW_KBN_1 = "1";
        /// <summary>
        /// 课文里面添加（0-图片）
        /// </summary>
        public const String IMG_FLG_YES = "0";
        /// <summary>
        /// 课文里面添加（1-题目、练习）
        /// </summary>
        public const String IMG_FLG_NO = "1";
        /// <summary>
        /// 参数是否显示的标识
        /// </summary>
        public const String IS_SHOW_FLG = "show";

        /// <summary>
        /// 页面启动来源标识-Detail
        /// </summary>
        public const String SCREEN_MODE_BOOK = "MODE_BOOK_1";
        /// <summary>
        /// 页面启动来源标识-OnlineV
        /// </summary>
        public const String SCREEN_MODE_ONLINEV_START = "ONLINEV_START";
        /// <summary>
        /// 页面启动来源标识-OnlineV-GRPList
        /// </summary>
        public const String SCREEN_MODE_ONLINEV_GRPLIST = "ONLINEV_GRPLIST";
        /// <summary>
        /// 页面启动来源标识-Sale
        /// </summary>
        public const String SCREEN_SALE_BOOK = "SALE_BOOK_1";

        /** 文件名 **/
        public const String RIREKI_FILE_NAME = "rireki_";
        /** 对话历史配置文件名 **/
        public const String KEY_RIREKI_FILE_NAME = "key_rireki";
        /** 背诵文章历史文件名 **/
        public const String RECITE_RIREKI_FILE_NAME = "recite_rireki";
        /** 读物阅读历史文件名 **/
        public const String BOOK_RIREKI_FILE_NAME = "book_rireki_";
        /** onlinev历史文件名**/
        public const String ONLINEV_RIREKI_FILE_NAME = "onlinev_rireki_";
        /** Tools历史文件名**/
        public const String TOOLS_RIREKI_FILE_NAME = "tools_rireki";
        /** 辞典记录文件名**/
        public const String DICRIREKI_FILE_NAME = "dic_rireki";
        /** 辞典分类文件名**/
        public const String DICTYPE_FILE_NAME = "dic_type";
        /** 提醒文件名**/
        public const String NOTIFICATION_FILE_NAME = "notification";
        /** 注册时，用户账户文件名 */
        public const String USERINFO_FILE_NAME = "userinfo";
        /** 宿题文件名 */
        public const String HOMEWORK_FILE_NAME = "homework";

        /** 附加文件名 **/
        public const String JSON_FILE_EXTENSION = ".json";
        /// <summary>
        /// Unlike the const members, these suffixes are writable static fields, so a runtime change
        /// affects every later reader.
        /// </summary>
        public static String AUDIO_SUFFIX_MP3 = ".mp3";
        public static String AUDIO_SUFFIX_WAV = ".wav";
        public static String VIDEO_SUFFIX_FLV = ".flv";
        public static String VIDEO_SUFFIX_MP4 = ".mp4";
        public const String CHAR_FOR_BLANK = " ";

        /** 指定项目是否有值 */
        public const String IS_HAVE_YES = "0";
        /// <summary>
        /// The polarity here is inverted: "0" means yes and "1" means no. PageUrlInfo defaults and
        /// GetTitleByWebPage both rely on "0" meaning show.
        /// </summary>
        public const String IS_HAVE_NO = "1";

        /** 区分启动Activity方式标识 **/
        public const String LOAD_TYPE_UIIMG = "1";
        /// <summary>
        /// These codes are plain digit strings, so compare them as strings and not by converting to
        /// numbers.
        /// </summary>
        public const String LOAD_TYPE_UIIMG_FULL = "2";
        public const String LOAD_TYPE_UIBTN = "3";
        public const String LOAD_TYPE_UIBTN_MODE = "4";

        /** 设置页面参数 **/
        public const String START_FOR_VERSION = "1";
        /// <summary>
        /// Settings codes share one value space. A handler that switches on the value cannot tell
        /// apart two members that hold the same string.
        /// </summary>
        public const String START_FOR_ABOUTUS = "2";
        public const String START_FOR_SETTING = "3";
        public const String START_FOR_INFORMATION = "4";
        public const String START_FOR_PERSONAL = "5";
        public const String START_FOR_HELP = "5";
        public const String START_FOR_FEEDBACK = "6";
        /// <summary>
        /// This value is not numeric, so these codes cannot all be parsed as integers.
        /// </summary>
        public const String START_FOR_SIDE_PAGE = "side_page";
        public const String START_FOR_PRIVACY = "7";
        public const String START_FOR_NOTIFICATION = "8";
        public const String START_FOR_LANGUAGE = "9";
        /// <summary>
        /// From here on the codes have two characters, so compare the whole string and never just
        /// the first character.
        /// </summary>
        public const String START_FOR_DICTIONARY = "10";
        public const String START_FOR_TRANSLATOR = "11";
        public const String START_FOR_HOMEWORK = "12";
        public const String START_FOR_CHANGE_NICKNAME = "13";
        public const String START_FOR_CHANGE_HEADPIC = "14";

        /// <summary>
        /// This continues the same numbering as the settings codes above.
        /// </summary>
        public const String START_FOR_SEL_AVATAR = "15";

        // 对话历史
        public const String START_FOR_SHOW_RIREKI = "16";

        /** 背诵设置 **/
        // 背诵 - 顺序推进
        public const String START_FOR_RECITE_JUN = "recite_jun";
        // 背诵 - 随机推进
        public const String START_FOR_RECITE_RANDOM = "recite_random";
        // 背诵 - 未完成文
        public const String START_FOR_RECITE_UNFINISH = "recite_unfinish";
        // 背诵 - 完成文
        public const String START_FOR_RECITE_SETTLED = "recite_settled";

        /** 宿題设置 */
        public const String START_FOR_HOMEWORK_TYPE_A_1 = "1";
        /// <summary>
        /// The values do not follow member order: TYPE_A_4 is "5" and TYPE_B_1 is "4". Never derive
        /// a value from a member's position.
        /// </summary>
        public const String START_FOR_HOMEWORK_TYPE_A_2 = "2";
        public const String START_FOR_HOMEWORK_TYPE_A_3 = "3";
        public const String START_FOR_HOMEWORK_TYPE_A_4 = "5";
        public const String START_FOR_HOMEWORK_TYPE_B_1 = "4";
        /// <summary>
        /// These start codes are words rather than digits, although they share the START_FOR_
        /// prefix.
        /// </summary>
        public const String START_FOR_MAP = "map";
        public const String START_FOR_DIC = "dic";
        public const String START_FOR_TRANS = "trans";
        public const String START_FOR_RIREKI = "rireki";
        public const String START_FOR_RECITE = "recite";

        /** Device Info **/
        /*iPhone X*/
        //-webkit-device-pixel-ratio: 3
        //宽375 高812 （判断方向）
        public const String DEVICE_IOS_IPHONE_X = "iphone_X";
        /*Iphone 6 Plus*/
        public const String DEVICE_IOS_IPHONE_PLUS = "iphone_Plus";
        /*Iphone 8 Plus*/
        //图片 @3x
        //宽1080 高1920(按换算)
        /*Iphone  6  / 7  / 8 */
        //-webkit-device-pixel-ratio: 2
        //图片 @2x
        //宽750 高1334(按换算)
        public const String DEVICE_IOS_IPHONE_SIX = "iphone_6_8";

        /// <summary>
        /// Device identifiers are matched as exact strings, including case.
        /// </summary>
        public const String DEVICE_IOS_IPHONE_FIVE = "iphone_5";
        /// <summary>
        /// This is the catch-all iPhone code for models that none of the codes above match.
        /// </summary>
        public const String DEVICE_IOS_IPHONE_OTHER = "iphone_Other";

        /*iPad Mini*/
        //宽1024 高1366
        public const String DEVICE_IOS_IPAD_MINI = "ipad_mini";
        /*iPad Pro 12.9*/
        //宽2048 高2732
        //宽1366 高1024
        public const String DEVICE_IOS_IPAD_PRO = "ipad_pro";

        /*iPad Pro 12.9 New*/
        public const String DEVICE_IOS_IPAD_PRO_BIG = "ipad_pro_big";

        /*iPad -10 Other */
        public const String DEVICE_IOS_IPAD_OTHER = "ipad_Other";

        /*宿題用URL */
        public const String URL_OF_HWK = "http://hwk.readerapp.example";

        /// <summary>
        /// These are javascript: URLs, so loading one in the web view runs the named page function
        /// instead of navigating.
        /// </summary>
        public const String URL_WEB_CLOSE = "javascript:WEB_COMMON.doClosePageByApp();";
        public const String URL_WEB_BACK = "javascript:WEB_COMMON.doBackPageByApp();";
        /// <summary>
        /// All the app-bound URLs below start with this prefix, so checking for it separates them
        /// from ordinary page links.
        /// </summary>
        public const String URL_FROM_WEB = "app://";

        /// <summary>
        /// Each of these is the prefix plus an action word. A URL must match one of them exactly to
        /// be recognised.
        /// </summary>
        public const String URL_CLOSE_BY_WEB = "app://action_finish";
        public const String URL_BACK_BY_WEB = "app://action_back";
        public const String URL_LINK_BY_WEB = "app://action_connect";
        /// <summary>
        /// This is a String.Format template. Both arguments land inside single-quoted JavaScript
        /// literals, so they must not contain an unescaped single quote or backslash.
        /// </summary>
        public const String URL_WEB_BY_APP = "javascript:WEB_COMMON.doLinkPageByApp('{0}','{1}');";
        /// <summary>
        /// This uses the same host as URL_OF_HWK. Keep the two in step if that host changes.
        /// </summary>
        public const String URL_LINK_PRIVACY = "http://hwk.readerapp.example/web30/privacylist.html";

        /*前提条件：视频/办公室 有2个用途1.直接进入视频/办公室 2.分享一键直达 */
        /*URL进行转换： app://segue#/book?method=segue&type=00&country=10&bookCd=000016&id=1 */
        public const String URL_LINK_SEGUE = "segue";
        /*URL进行转换：app://chgtitle?method=chgtitle&title=111 */
        public const String URL_LINK_CHG_TITLE = "chgtitle";
        /*URL进行转换：app://settoolbar?method=settoolbar&param=0 */
        public const String URL_LINK_SET_TOOLBAR = "settoolbar";
        /*URL进行转换：app://openurl?method=openurl&url=000016*/
        public const String URL_LINK_OPEN_URL = "openurl";
        /*URL进行转换：app://setvariable?method=setvariable&key=000016&value=100 */
        public const String URL_LINK_SET_VARIABLE = "setvariable";
        /*URL进行转换：app://getvariable?method=getvariable&url=100 */
        public const String URL_LINK_GET_VARIABLE = "getvariable";
        /*URL进行转换：app://setmethod?method=setmethod&url=100 */
        public const String URL_LINK_SET_METHOD = "setmethod";
        /*URL进行转换：app://getmethod?method=getmethod&url=100 */
        public const String URL_LINK_GET_METHOD = "getmethod";

        /// <summary>
        /// Like the other URL_LINK_ values, this is matched on its string value, not on the member
        /// name.
        /// </summary>
        public const String URL_LINK_FILE_PATH = "localaudio";

        /// <summary>
        /// These word-related method names are matched as exact lowercase strings.
        /// </summary>
        public const String URL_LINK_CHK_WORD = "chkwords";
        public const String URL_LINK_ADD_WORD = "addwords";
        public const String URL_LINK_READ_WORD = "readwords";
    }
}
