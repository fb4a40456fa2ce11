/*
 * Builds the five-tab bar under the start screen and switches between the tab pages, all kept in
 * static fields so only one bar exists at a time. AddToolBar must run first: it resets every
 * dictionary, sizes the bar and the controller's view, and creates a button, an icon and a hidden
 * badge for each tab, and several public methods return early while Controller is null. Pages are
 * created lazily by ShowPage, and CreatePage records which child views each page constructor
 * added, so Refresh can remove exactly those views and the page is rebuilt the next time it is
 * shown.
 */
using System;
using System.Collections.Generic;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using CommonTool;

namespace LorlaLix
{
    /// <summary>
    /// 開始画面の下のツールバー（マイ・オンラインV・ホーム・書店・その他）と各ページの切替
    /// </summary>
    public static class CommonToolBar
    {
        /// <summary>
        /// Set by AddToolBar and shared by every method below; Controller also serves as the check
        /// that a bar exists before any update.
        /// </summary>
        private static StartViewController Controller;
        private static RelativeLayout ToolBar;
        private static float ToolBarHeight;

        // 表示中のページ
        private static string CurrentMode;

        // タブごとのボタン・画像・件数ラベル
        private static Dictionary<string, MyButton> TabButtons;
        private static Dictionary<string, MyImageView> TabImages;
        private static Dictionary<string, MyLabel> TabBadges;

        // 作ったページと、そのページが画面に追加したビュー
        private static Dictionary<string, BaseStartView> Pages;
        /// <summary>
        /// Keyed by tab mode; a mode is in Pages exactly when it is in PageViews, since CreatePage
        /// adds both and Refresh removes both.
        /// </summary>
        private static Dictionary<string, List<View>> PageViews;

        // お知らせの件数（マイページを作り直したときに使う）
        private static int TimeLineCount;

        // タブの順番
        private static readonly string[] TabModes = {
            CommonConst.START_WITH_MY, CommonConst.START_WITH_ONLINEV, CommonConst.START_WITH_HOME,
            CommonConst.START_WITH_BOOKSHOP, CommonConst.START_WITH_OTHER };

        /// <summary>
        /// ツールバーを作る（type: "START" 開始画面）
        /// </summary>
        public static void AddToolBar(StartViewController controller, string type)
        {
            Controller = controller;
            // Null means no tab is selected yet, so SetTabSelected at the end of this method draws
            // every tab unselected.
            CurrentMode = null;
            TabButtons = new Dictionary<string, MyButton>();
            TabImages = new Dictionary<string, MyImageView>();
            TabBadges = new Dictionary<string, MyLabel>();
            Pages = new Dictionary<string, BaseStartView>();
            PageViews = new Dictionary<string, List<View>>();

            // Height is a seventh of the screen width, truncated: a 1080-wide screen gives 154,
            // and the controller's view gets the screen height minus 154.
            ToolBarHeight = (int)(Common.ScreenWidth / 7f);
            ToolBar = Controller.FindViewById<RelativeLayout>(Resource.Id.toolbar);
            // Clearing first lets AddToolBar run again on the same layout without duplicating
            // tabs.
            ToolBar.RemoveAllViews();
            ToolBar.LayoutParameters.Height = (int)ToolBarHeight;
            ToolBar.Visibility = ViewStates.Visible;
            Controller.View.LayoutParameters.Height = (int)(Common.ScreenHeight - ToolBarHeight);

            MyView toolView = new MyView(Controller);
            toolView.SetFrame(0, 0, Common.ScreenWidth, ToolBarHeight);
            toolView.SetBackgroundColor(Color.Rgb(248, 248, 248));
            ToolBar.AddView(toolView);

            // Five equal tab widths, 1080 / 5 = 216, with an icon 60% of the bar height (about 92
            // at 154) centred horizontally and the title at the bottom.
            float width = Common.ScreenWidth / TabModes.Length;
            float imgSize = ToolBarHeight * 0.6f;
            for (int i = 0; i < TabModes.Length; i++)
            {
                string mode = TabModes[i];
                MyButton btn = new MyButton(Controller, toolView);
                // The mode is stored on the button so the shared click handler knows which page to
                // show.
                btn.objData = mode;
                btn.SetFrame(i * width, 0, width, ToolBarHeight);
                btn.ClearBackgroundColor();
                btn.SetTitle(GetTabTitle(mode));
                btn.Gravity = GravityFlags.Bottom | GravityFlags.CenterHorizontal;
                btn.SetTitleFont(CommonConst.INTERVAL * 11 / 20, false);
                btn.Click += tabBtn_Click;

                MyImageView img = new MyImageView(Controller);
                img.SetFrame((width - imgSize) / 2, CommonConst.INTERVAL / 5, imgSize, imgSize);
                btn.AddSubview(img);

                MyLabel badge = new MyLabel(Controller);
                // Places the badge so its centre lies on the icon's right edge, at the top of the
                // button.
                badge.SetFrame((width + imgSize) / 2 - CommonConst.INTERVAL / 2, 0, CommonConst.INTERVAL, CommonConst.INTERVAL);
                badge.SetBackgroundColor(Color.Red);
                // A corner radius of 8/20 of the side makes the square label nearly round.
                badge.SetBorderInfo(0, Color.Red, CommonConst.INTERVAL * 8 / 20);
                badge.SetTextColor(Color.White);
                badge.SetTextAlignment(GravityFlags.Center);
                badge.SetTextFontSize(CommonConst.INTERVAL * 10 / 20);
                badge.SetHidden(true);
                btn.AddSubview(badge);

                toolView.AddSubview(btn);
                TabButtons[mode] = btn;
                TabImages[mode] = img;
                TabBadges[mode] = badge;
            }
            SetTabSelected();
        }

        /// <summary>
        /// 初期表示（スキャンボタンのあるホーム）
        /// </summary>
        public static void ScanBtnTouchUP()
        {
            ShowPage(CommonConst.START_WITH_HOME);
        }

        /// <summary>
        /// 件数を表示する（ForOther：位置情報の新しい申請、ForMy：未読のお知らせ）
        /// </summary>
        public static void UpdateForNotificationCount(int count, NotifiType type)
        {
            if (Controller == null)
            {
                return;
            }
            string mode = CommonConst.START_WITH_MY;
            if (type == NotifiType.ForOther)
            {
                mode = CommonConst.START_WITH_OTHER;
                StartViewForOther other = GetPage(mode) as StartViewForOther;
                if (other != null)
                {
                    other.UpdateForNotification(count.ToString());
                }
            }
            else if (type == NotifiType.ForMy)
            {
                // Only the My count is stored, so a My page created later by CreatePage starts
                // with it; the Other count reaches only an Other page that already exists.
                TimeLineCount = count;
                StartViewForMy my = GetPage(mode) as StartViewForMy;
                if (my != null)
                {
                    my.UpdateForNotification(count);
                }
            }
            MyLabel badge = TabBadges[mode];
            badge.Text = count.ToString();
            // Zero or a negative count hides the badge; its text is set anyway.
            badge.SetHidden(count <= 0);
        }

        /// <summary>
        /// マイメニューの画面を更新する（タブの文字も言語に合わせる）
        /// </summary>
        public static void RefreshMy()
        {
            if (Controller == null)
            {
                return;
            }
            // Titles are reread from LANG so a language change shows on all five tabs, not only on
            // My.
            foreach (string mode in TabModes)
            {
                TabButtons[mode].SetTitle(GetTabTitle(mode));
            }
            Refresh(CommonConst.START_WITH_MY);
        }

        public static void RefreshOnlinev()
        {
            Refresh(CommonConst.START_WITH_ONLINEV);
        }

        public static void RefreshBookShop()
        {
            Refresh(CommonConst.START_WITH_BOOKSHOP);
        }

        /// <summary>
        /// 表示中のページを更新する
        /// </summary>
        public static void RefreshPage()
        {
            Refresh(CurrentMode);
        }

        // ページを捨てる。表示中なら作り直す
        private static void Refresh(string mode)
        {
            if (Controller == null || mode == null)
            {
                return;
            }
            List<View> views;
            // A page never created, or already discarded, has nothing to remove; the mode is still
            // rebuilt below if it is the one showing.
            if (PageViews.TryGetValue(mode, out views))
            {
                foreach (View v in views)
                {
                    Controller.View.RemoveView(v);
                }
                PageViews.Remove(mode);
                Pages.Remove(mode);
            }
            // A page not on screen stays discarded until ShowPage creates it again.
            if (mode.Equals(CurrentMode))
            {
                ShowPage(mode);
            }
        }

        private static void tabBtn_Click(object sender, EventArgs e)
        {
            ShowPage((string)((MyButton)sender).objData);
        }

        // ページを切り替える（初めてのページはここで作る）
        private static void ShowPage(string mode)
        {
            // ホームは道具の履歴（その他で使った道具）を映すので、開くたびに作り直す
            if (CommonConst.START_WITH_HOME.Equals(mode) && !mode.Equals(CurrentMode))
            {
                // Because mode is not yet current, Refresh only discards the old Home here; it is
                // created again at the end of this method.
                Refresh(mode);
            }
            // Shows the views of mode and hides those of every other created page; a page not yet
            // created is made after CurrentMode is set, with its views already visible.
            foreach (KeyValuePair<string, List<View>> page in PageViews)
            {
                foreach (View v in page.Value)
                {
                    v.Visibility = mode.Equals(page.Key) ? ViewStates.Visible : ViewStates.Gone;
                }
            }
            CurrentMode = mode;
            if (!Pages.ContainsKey(mode))
            {
                CreatePage(mode);
            }
            SetTabSelected();
        }

        private static void CreatePage(string mode)
        {
            ViewGroup root = Controller.View;
            // Children past this count once the constructor returns are the page's own views; this
            // relies on each page adding its views directly to Controller.View.
            int start = root.ChildCount;
            string title = GetTabTitle(mode);
            BaseStartView page = null;
            if (CommonConst.START_WITH_MY.Equals(mode))
            {
                // With the default page settings (title shown, empty title) the page gets the tab
                // title.
                page = new StartViewForMy(Controller, GetPageTitle(Common.PageIsWebInfo.startViewForMy, title));
                ((StartViewForMy)page).UpdateForNotification(TimeLineCount);
            }
            else if (CommonConst.START_WITH_ONLINEV.Equals(mode))
            {
                page = new StartViewForOnlinev(Controller, GetPageTitle(Common.PageIsWebInfo.startViewForOnlinev, title));
            }
            else if (CommonConst.START_WITH_HOME.Equals(mode))
            {
                page = new StartViewForHome(Controller, GetPageTitle(Common.PageIsWebInfo.startViewForHome, title));
            }
            else if (CommonConst.START_WITH_BOOKSHOP.Equals(mode))
            {
                page = new StartViewForBookShop(Controller, GetPageTitle(Common.PageIsWebInfo.startViewForBookShop, title));
            }
            else
            {
                page = new StartViewForOther(Controller, GetPageTitle(Common.PageIsWebInfo.startViewForOther, title));
            }

            List<View> views = new List<View>();
            // Example: 3 children before and 7 after means children 3 to 6 belong to this page.
            for (int i = start; i < root.ChildCount; i++)
            {
                views.Add(root.GetChildAt(i));
            }
            Pages[mode] = page;
            PageViews[mode] = views;

            // ページを作るとツールバーが隠れるので戻す
            ToolBar.Visibility = ViewStates.Visible;
        }

        private static BaseStartView GetPage(string mode)
        {
            BaseStartView page;
            // Null when the page has not been created, which the callers' as-casts pass on as
            // null.
            Pages.TryGetValue(mode, out page);
            return page;
        }

        // 選択中のタブの画像と文字色
        private static void SetTabSelected()
        {
            foreach (string mode in TabModes)
            {
                bool selected = mode.Equals(CurrentMode);
                TabImages[mode].SetImageFromFile(GetTabImage(mode, selected));
                // The selected tab takes an RGB (0,122,255) title and the others gray, matching
                // the selected-image choice above.
                TabButtons[mode].SetTitleColor(selected ? Color.Rgb(0, 122, 255) : Color.Gray);
            }
        }

        private static string GetPageTitle(PageUrlInfo info, string title)
        {
            // Returns info.title, or the tab title when it is empty, only if isShowStatus equals
            // IS_HAVE_YES; otherwise the page gets an empty title.
            return CrossFunction.GetTitleByWebPage(info.isShowStatus, info.title, title);
        }

        private static string GetTabTitle(string mode)
        {
            if (CommonConst.START_WITH_MY.Equals(mode))
            {
                return LANG.getString("LANG_TOOLBAR_MY");
            }
            else if (CommonConst.START_WITH_ONLINEV.Equals(mode))
            {
                return LANG.getString("LANG_ONLINE_VIDEO_TITLE");
            }
            else if (CommonConst.START_WITH_HOME.Equals(mode))
            {
                return LANG.getString("LANG_TOOLBAR_HOME");
            }
            else if (CommonConst.START_WITH_BOOKSHOP.Equals(mode))
            {
                return LANG.getString("LANG_TOOLBAR_BOOKSHOP");
            }
            // Any mode not matched above, Other included, gets the Other title; GetTabImage falls
            // back in the same way.
            return LANG.getString("LANG_TOOLBAR_OTHER");
        }

        private static int GetTabImage(string mode, bool selected)
        {
            if (CommonConst.START_WITH_MY.Equals(mode))
            {
                return selected ? CommonFileNameConst.IMAGE_TOOLBAR_MY_SEL : CommonFileNameConst.IMAGE_TOOLBAR_MY;
            }
            else if (CommonConst.START_WITH_ONLINEV.Equals(mode))
            {
                return selected ? CommonFileNameConst.IMAGE_TOOLBAR_ONLINEV_SEL : CommonFileNameConst.IMAGE_TOOLBAR_ONLINEV;
            }
            else if (CommonConst.START_WITH_HOME.Equals(mode))
            {
                return selected ? CommonFileNameConst.IMAGE_TOOLBAR_HOME_SEL : CommonFileNameConst.IMAGE_TOOLBAR_HOME;
            }
            else if (CommonConst.START_WITH_BOOKSHOP.Equals(mode))
            {
                return selected ? CommonFileNameConst.IMAGE_TOOLBAR_BOOKSHOP_SEL : CommonFileNameConst.IMAGE_TOOLBAR_BOOKSHOP;
            }
            return selected ? CommonFileNameConst.IMAGE_TOOLBAR_OTHER_SEL : CommonFileNameConst.IMAGE_TOOLBAR_OTHER;
        }
    }
}
