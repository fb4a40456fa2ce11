/*
 * Per-screen settings saying whether a screen opens as a web page and which title it shows.
 * PageIsWebEntity holds one PageUrlInfo per screen, each created with its defaults when the object
 * is built with new. CommonToolBar reads the start-view entries and passes isShowStatus and title
 * to CrossFunction.GetTitleByWebPage, so with the defaults (status IS_HAVE_YES, empty title) a
 * page shows its tab's own title.
 */
namespace CommonTool
{
    using System.Runtime.Serialization;
    using System;

    // 课文的内容如果是http开头的就是网页，在APP中的设置，网页内容都可以设置成单独链接网页模式，不受课文内容影响
    [DataContract]
    public class PageIsWebEntity
    {
        /** 启动模式：主菜单、完成文、道具、興味、提醒 **/
        [DataMember]
        public PageUrlInfo startMainView = new PageUrlInfo();
        /** 启动模式：首页 **/
        [DataMember]
        public PageUrlInfo startViewForHome = new PageUrlInfo();
        /// <summary>
        /// Together with startViewForHome, these four are the entries CommonToolBar.CreatePage
        /// reads, one per toolbar tab.
        /// </summary>
        [DataMember]
        public PageUrlInfo startViewForMy = new PageUrlInfo();
        [DataMember]
        public PageUrlInfo startViewForOnlinev = new PageUrlInfo();
        [DataMember]
        public PageUrlInfo startViewForBookShop = new PageUrlInfo();
        [DataMember]
        public PageUrlInfo startViewForOther = new PageUrlInfo();

        /** 启动模式：设置 **/
        [DataMember]
        public PageUrlInfo showSetForAboutUs = new PageUrlInfo();
        [DataMember]
        public PageUrlInfo showSetForDictionary = new PageUrlInfo();
        [DataMember]
        public PageUrlInfo showSetForHomework = new PageUrlInfo();
        [DataMember]
        public PageUrlInfo showSetForInformation = new PageUrlInfo();
        [DataMember]
        public PageUrlInfo showSetForNotification = new PageUrlInfo();
        [DataMember]
        public PageUrlInfo showSetForPersonal = new PageUrlInfo();
        [DataMember]
        public PageUrlInfo showSetForRecite = new PageUrlInfo();
        [DataMember]
        public PageUrlInfo showSetForRireki = new PageUrlInfo();
        [DataMember]
        public PageUrlInfo showSetForSetting = new PageUrlInfo();
        [DataMember]
        public PageUrlInfo showSetForTranslator = new PageUrlInfo();

        /** 启动模式：作业本 **/
        [DataMember]
        public PageUrlInfo showHwkForMenu = new PageUrlInfo();

        /** DETAIL启动作业本 **/
        [DataMember]
        public PageUrlInfo showDetailForHwk = new PageUrlInfo();

        /** 显示WEB **/
        [DataMember]
        public PageUrlInfo showDetailForWebPage = new PageUrlInfo();

        /** 一覧・バージョン **/
        [DataMember]
        public PageUrlInfo showListForBook = new PageUrlInfo();
        [DataMember]
        public PageUrlInfo showListForOnlinev = new PageUrlInfo();
        [DataMember]
        public PageUrlInfo showSetForVersion = new PageUrlInfo();
    }

    /// <summary>
    /// Public fields, not properties, each with an initializer, so a fresh instance starts in web
    /// mode with the title shown and with empty url and title.
    /// </summary>
    [DataContract]
    public class PageUrlInfo
    {
        // 是否WEB模式
        [DataMember]
        public String ispage = CommonConst.IS_HAVE_YES;
        // URL地址，如果空或者具体URL时候，设置成指定URL地址
        [DataMember]
        public String url = String.Empty;
        // 是否显示title
        [DataMember]
        public String isShowStatus = CommonConst.IS_HAVE_YES;
        // 如果不显示时候，设置成指定url地址
        [DataMember]
        public String title = String.Empty;
    }
}
