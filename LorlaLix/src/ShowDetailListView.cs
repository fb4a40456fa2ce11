using System;
using System.Web;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Runtime;
using Android.Graphics;
using CommonTool;
using static LorlaLix.Common;

namespace LorlaLix
{
    [Activity(ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, WindowSoftInputMode = SoftInput.StateAlwaysHidden)]
    public class ShowDetailListViewController : BaseController
    {
        private ShowDetailListForBook classForSaleBook;
        private ShowDetailListForOnlinev classForOnlinev;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            // Assigned before base.OnCreate, so this screen's name is already set while the base
            // setup runs.
            FromPage = "to_detail_list";
            base.OnCreate(savedInstanceState);
            this.SetContentView(Resource.Layout.ShowDetailList);
            this.SetBaseController(new onComplete(PrepareForSegue));
            // "ONLINEV_START" selects the online-video list; any other mode, including null,
            // selects the book list.
            if ("ONLINEV_START".Equals(ScreenMode))
            {
                classForOnlinev = new ShowDetailListForOnlinev(View, this, CrossFunction.GetTitleByWebPage(Common.PageIsWebInfo.showListForOnlinev.isShowStatus, Common.PageIsWebInfo.showListForOnlinev.title, LANG.getString("LANG_ONLINE_VIDEO_TITLE")));
            }
            else
            {
                classForSaleBook = new ShowDetailListForBook(View, this, CrossFunction.GetTitleByWebPage(Common.PageIsWebInfo.showListForBook.isShowStatus, Common.PageIsWebInfo.showListForBook.title, LANG.getString("LANG_TITLE_BOOKINFO")));
            }
        }

        protected override void OnStart()
        {
            base.OnStart();
            // A restart only clears the IsReStart flag, so the next ordinary start sees false
            // again.
            if (IsReStart)
            {
                IsReStart = false;
                return;
            }
        }

        protected override void OnStop()
        {
            // Only the book list has a download to cancel here. OnStop and OnDestroy both call
            // this, so it can run twice on the same object.
            if (classForSaleBook != null)
            {
                classForSaleBook.CancelDownloadByClose();
            }
            base.OnStop();
        }

        protected override void OnDestroy()
        {
            if (classForSaleBook != null)
            {
                classForSaleBook.CancelDownloadByClose();
            }
            base.OnDestroy();
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Android.App.Result resultCode, Intent data)
        {
            // Swaps the stored sizes so that width holds the shorter side, matching the portrait
            // lock. For example, 1920 x 1080 becomes width 1080 and height 1920.
            if (ScreenWidth > Common.ScreenHeight)
            {
                float tempValue = ScreenHeight;
                ScreenHeight = Common.ScreenWidth;
                ScreenWidth = tempValue;
            }
        }

        public void PrepareForSegue(string to, Intent intent)
        {
            // Only "to_detail" and "to_hwk" add extras; any other target passes the intent through
            // unchanged.
            if (string.Equals(to, "to_detail"))
            {
                intent.PutExtra("YqrCode", YqrCode);
                SetObjectDataToIntent(intent, ObjectData);
                // The detail screen gets "ONLINEV_GRPLIST" or "SALE_BOOK_1", the two modes that
                // btnReturn_Click maps back to "to_detail_list".
                if ("ONLINEV_START".Equals(ScreenMode))
                {
                    intent.PutExtra("ScreenMode", "ONLINEV_GRPLIST");
                }
                else
                {
                    intent.PutExtra("ScreenMode", "SALE_BOOK_1");
                }
                // Cleared after copying, so these values do not stay on the controller once they
                // have been passed on.
                YqrCode = string.Empty;
                ObjectData = null;
            }
            else if (string.Equals(to, "to_hwk"))
            {
                SetObjectDataToIntent(intent, ObjectData);
                // Unlike "to_detail", the current ScreenMode is forwarded unchanged and then
                // nulled.
                SetDataToIntent(intent, "ScreenMode", ScreenMode);
                ObjectData = null;
                ScreenMode = null;
            }
        }
    }

    public class BaseShowDetail
    {
        protected MyView View;
        protected BaseController Controller;
        protected MyScrollView ScrollView;
        private MyLabel LabelTitle;
        protected MyButton PrevBtn;
        protected MyButton NextBtn;
        private MyWebView resultView;
        /// <summary>
        /// The title bar is ScreenWidth / 10 tall; with a width of 1080 that is 108. When a title
        /// is given, View starts at 108 and is ScreenHeight - 108 tall. Otherwise View covers the
        /// whole screen and hides the bar, because it is added after it.
        /// </summary>
        protected BaseShowDetail(RelativeLayout view, BaseController controller, string titleText)
        {
            this.Controller = controller;
            this.View = new MyView(Controller);

            MyView titleView = new MyView(Controller);
            titleView.SetFrame(0, 0, Common.ScreenWidth, Common.ScreenWidth / 10);
            titleView.SetBackgroundColor(Color.Rgb(238, 238, 238));
            view.AddView(titleView);
            float arrowSize = CommonConst.INTERVAL * 25 / 20;
            if (!string.IsNullOrEmpty(titleText))
            {
                this.LabelTitle = new MyLabel(Controller);
                // The label leaves INTERVAL + arrowSize free on each side, so it never overlaps
                // the arrow buttons.
                this.LabelTitle.SetFrame(CommonConst.INTERVAL + arrowSize, 0, Common.ScreenWidth - (CommonConst.INTERVAL + arrowSize) * 2, Common.ScreenWidth / 10);
                this.LabelTitle.SetBackgroundColor(Color.Rgb(238, 238, 238));
                this.LabelTitle.SetTextAlignment(GravityFlags.Center);
                this.LabelTitle.SetTextFontSize(CommonConst.INTERVAL * 18 / 20);
                this.LabelTitle.Text = titleText;
                titleView.AddSubview(this.LabelTitle);
                this.View.SetFrame(0, Common.ScreenWidth / 10, Common.ScreenWidth, Common.ScreenHeight - Common.ScreenWidth / 10);
                // The arrows exist only when ObjectData is set. Without them PrevBtn and NextBtn
                // stay null, and SetEnableForPrev and SetEnableForNext do nothing.
                if (Controller.ObjectData != null)
                {
                    this.PrevBtn = new MyButton(Controller);
                    // (bar height - arrowSize) / 2 centres the arrow vertically inside the title
                    // bar.
                    this.PrevBtn.SetFrame(CommonConst.INTERVAL, (Common.ScreenWidth / 10 - arrowSize) / 2, arrowSize, arrowSize);
                    this.PrevBtn.SetBackgroundImage(Resource.Drawable.btn_RedArrow);
                    titleView.AddSubview(this.PrevBtn);
                    this.NextBtn = new MyButton(Controller);
                    this.NextBtn.SetFrame(Common.ScreenWidth - CommonConst.INTERVAL - arrowSize, (Common.ScreenWidth / 10 - arrowSize) / 2, arrowSize, arrowSize);
                    this.NextBtn.SetBackgroundImage(Resource.Drawable.btn_Arrow);
                    titleView.AddSubview(this.NextBtn);
                }
            }
            else
            {
                this.View.SetFrame(0, 0, Common.ScreenWidth, Common.ScreenHeight);
            }
            this.View.SetBackgroundColor(Color.Rgb(238, 221, 238));
            view.AddView(View);

            this.ScrollView = new MyScrollView(Controller, this.View);
            // The height always subtracts the title-bar height, even when there is no title and
            // View spans the full screen.
            this.ScrollView.SetFrame(0, 0, Common.ScreenWidth, Common.ScreenHeight - Common.ScreenWidth / 10);
            this.ScrollView.ClearBackgroundColor();
            this.View.AddSubview(this.ScrollView);
        }

        private void btnReturn_Click(object sender, EventArgs e)
        {
            // Top-level modes go back to the start screen, and the second-level modes set by the
            // list's PrepareForSegue go back to the list. Any other mode does nothing.
            if (string.Equals("MODE_BOOK_1", Controller.ScreenMode) || string.Equals("ONLINEV_START", Controller.ScreenMode))
            {
                this.Controller.PerformSegue("to_start", this.Controller);
            }
            else if (string.Equals("SALE_BOOK_1", Controller.ScreenMode) || string.Equals("ONLINEV_GRPLIST", Controller.ScreenMode))
            {
                this.Controller.PerformSegue("to_detail_list", this.Controller);
            }
        }

        public void SetTitleText(string titleText)
        {
            if (this.LabelTitle != null)
            {
                this.LabelTitle.Text = titleText;
            }
        }
        public void SetEnableForPrev(bool isEnable)
        {
            if (this.PrevBtn != null)
            {
                // Hiding and disabling happen together, so a hidden arrow cannot be tapped.
                this.PrevBtn.SetHidden(!isEnable);
                this.PrevBtn.Enabled = isEnable;
            }
        }
        public void SetEnableForNext(bool isEnable)
        {
            if (this.NextBtn != null)
            {
                this.NextBtn.SetHidden(!isEnable);
                this.NextBtn.Enabled = isEnable;
            }
        }
        public void fromJsLoading(string Url)
        {
            string appUrl = Url.ToString().Split("?")[0];
            if (appUrl.Equals("app://action_finish"))
            {
                Controller.ReturnToParent();
            }
            else if (appUrl.Equals("app://action_back"))
            {
                // The page's back handler, registered by uiConfigForWeb, is cleared first, so the
                // following OnBackPressed runs without it.
                Controller.setBackPressedByJs = null;
                Controller.OnBackPressed();
            }
            else if (appUrl.Equals("app://action_connect"))
            {
                string strToParam = Url.ToString().Split("?")[1];
                // The query is split on "=" into kind, name and value. For example,
                // "setvariable=Foo=bar" gives ["setvariable","Foo","bar"]. A value that itself
                // contains "=" is cut into further pieces, and only indexes 1 and 2 are read.
                string[] paramArr = strToParam.Split("=");

                if ("segue".Equals(paramArr[0]))
                {
                    Controller.PerformSegue(paramArr[1], Controller);
                }
                else if ("setvariable".Equals(paramArr[0]))   //データのセットする場合
                {
                    CommonFunction.setClassInfoByString(Controller, paramArr[1], paramArr[2]);
                }
                else if ("getvariable".Equals(paramArr[0]))   //データを取得する場合
                {
                    // The value is sent back to the page as WEB_COMMON.doLinkPageByApp(name,
                    // value). Straight single quotes are replaced with ’ so they cannot end the JS
                    // string literal.
                    object returnStr = CommonFunction.getClassInfoByString(Controller, paramArr[1]);
                    string js = string.Format("javascript:WEB_COMMON.doLinkPageByApp('{0}','{1}');", paramArr[1], returnStr.ToString().Replace("'", "’"));
                    resultView.EvaluateJavascript(js);
                    System.Console.Out.WriteLine(js);
                }
                else if ("setmethod".Equals(paramArr[0]))   //組み込みのメソッドを呼ぶ場合
                {
                    // Method arguments arrive as one comma-separated string and are passed on as
                    // separate strings.
                    string[] args = paramArr[2].Split(",");
                    CommonFunction.setClassMethod(Controller, paramArr[1], args);
                }
                else if ("getmethod".Equals(paramArr[0]))   //組み込みのメソッドを呼ぶ場合
                {
                    string[] args = paramArr[2].Split(",");
                    object returnStr = CommonFunction.getClassMethod(Controller, paramArr[1], args);
                    // Here the result is escaped with JavaScriptStringEncode instead of the quote
                    // replacement used for getvariable.
                    string js = string.Format("javascript:WEB_COMMON.doLinkPageByApp('{0}','{1}');", paramArr[1], HttpUtility.JavaScriptStringEncode(returnStr.ToString()));
                    resultView.EvaluateJavascript(js);
                }
                else if ("chgtitle".Equals(paramArr[0]) && this.LabelTitle != null)
                {
                    // Only the title text is URL-decoded; the other actions use the raw query
                    // pieces.
                    this.LabelTitle.SetText(HttpUtility.UrlDecode(paramArr[1]));
                }
            }
        }

        /// <summary>
        /// Must run before fromJsLoading handles getvariable or getmethod, and before
        /// PageBackForWeb does anything, because those rely on resultView. The zero-size indicator
        /// at the centre of View is handed to the web view client.
        /// </summary>
        public void uiConfigForWeb(string url)
        {
            MyView indicatorView = new MyView(Controller);
            indicatorView.SetFrame(View.LayoutParameters.Width / 2, View.LayoutParameters.Height / 2, 0, 0);
            MyActivityIndicatorView indicator = new MyActivityIndicatorView(Controller, View);
            indicatorView.ClearBackgroundColor();
            View.AddSubview(indicatorView);

            resultView = new MyWebView(Controller);
            // The web view is shorter than View by StatusBarHeight.
            resultView.SetFrame(0, 0, View.LayoutParameters.Width, View.LayoutParameters.Height - Common.StatusBarHeight);
            resultView.SetMyWebViewClient(indicatorView, new HybridWebViewClient.FromJsHandler(fromJsLoading));
            this.View.AddSubview(resultView);

            resultView.LoadUrl(url);
            // From now on, the controller's back handling can be routed to the page through
            // PageBackForWeb.
            Controller.setBackPressedByJs = new BaseController.SetBackPressedByJs(PageBackForWeb);
        }

        public void PageBackForWeb()
        {
            if (resultView != null)
            {
                resultView.EvaluateJavascript("javascript:WEB_COMMON.doBackPageByApp();");
            }
        }

        /// <summary>
        /// Tells the page to close and then releases the web view. Afterwards PageBackForWeb and
        /// repeat calls do nothing because resultView is null.
        /// </summary>
        public void PageCloseForWeb()
        {
            if (resultView != null)
            {
                resultView.EvaluateJavascript("javascript:WEB_COMMON.doClosePageByApp();");
                resultView.Dispose();
                resultView = null;
            }
        }
    }
}
