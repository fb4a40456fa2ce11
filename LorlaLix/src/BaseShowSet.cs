using System;

using Android.Widget;
using Android.Graphics;
using Android.Views;
using CommonTool;
using Android.Webkit;
using Android.Content.Res;
using FileSystem;
using System.Web;
using Newtonsoft.Json;

namespace LorlaLix
{
    /// <summary>
    /// Base for the ShowSetFor* screens: a subclass calls this constructor, then either adds native
    /// views to View or ScrollView, or calls uiConfigForWeb.
    /// </summary>
    public class BaseShowSet
    {
        protected MyView View { get; set; }
        protected MyView HeadView { get; set; }
        protected BaseController Controller { get; set; }
        protected MyScrollView ScrollView { get; set; }
        /// <summary>
        /// Created only when the constructor gets a non-empty title, so it stays null on untitled
        /// screens; the chgtitle command checks for that.
        /// </summary>
        private MyLabel LabelTitle { get; set; }
        /// <summary>
        /// Set by uiConfigForWeb and cleared by PageCloseForWeb; PageBackForWeb and PageCloseForWeb
        /// both do nothing while it is null.
        /// </summary>
        private MyWebView resultView { get; set; }

        /// <summary>
        /// Head and content views are added straight to the given layout; head height is a tenth of
        /// screen width. Example: width 1080 gives a 108 px bar, and the content view starts at
        /// y=108 with height ScreenHeight-108.
        /// </summary>
        protected BaseShowSet(RelativeLayout view, BaseController controller, string titleText)
        {
            this.Controller = controller;
            this.View = new MyView(this.Controller);

            if (!string.IsNullOrEmpty(titleText))
            {
                this.HeadView = new MyView(this.Controller);

                this.HeadView.SetFrame(0, 0, Common.ScreenWidth, Common.ScreenWidth / 10);
                this.HeadView.SetBackgroundColor(Color.Rgb(238, 238, 238));
                view.AddView(this.HeadView);

                this.LabelTitle = new MyLabel(this.Controller);
                this.LabelTitle.SetBackgroundColor(Color.Rgb(238, 238, 238));
                // The label is shifted right by INTERVAL but keeps the full screen width, so the
                // centred text sits INTERVAL/2 right of the true centre.
                this.LabelTitle.SetFrame(CommonConst.INTERVAL, 0, Common.ScreenWidth, Common.ScreenWidth / 10);
                this.LabelTitle.SetTextAlignment(GravityFlags.Center);
                this.LabelTitle.SetTextFontSize(CommonConst.INTERVAL * 18 / 20);
                this.LabelTitle.Text = titleText;
                this.HeadView.AddView(this.LabelTitle);

                this.View.SetFrame(0, Common.ScreenWidth / 10, Common.ScreenWidth, Common.ScreenHeight - Common.ScreenWidth / 10);
            }
            else
            {
                this.View.SetFrame(0, 0, Common.ScreenWidth, Common.ScreenHeight);
            }
            this.View.SetBackgroundColor(Color.Rgb(255, 255, 255));

            view.AddView(this.View);

            this.ScrollView = new MyScrollView(this.Controller, this.View);
            // The scroll view's height is measured from the screen, not from View, and always
            // leaves a quarter of screen width free (270 px at width 1080), with or without a
            // title bar.
            this.ScrollView.SetFrame(0, 0, Common.ScreenWidth, Common.ScreenHeight - Common.ScreenWidth / 4);
            this.View.AddSubview(this.ScrollView);
        }

        /// <summary>
        /// Goes to "to_hwk" only when ToPage is exactly that string and to the start screen
        /// otherwise, then tells any open web page that it is closing.
        /// </summary>
        void btnReturn_Click(object sender, EventArgs e)
        {
            if (Controller.ToPage.Equals("to_hwk"))
            {
                Controller.PerformSegue("to_hwk", this.Controller);
            }
            else
            {
                Controller.PerformSegue("to_start", this.Controller);
            }
            PageCloseForWeb();
        }

        public void SetTitleText(string titleText)
        {
            this.LabelTitle.Text = titleText;
        }

        /// <summary>
        /// Clears only the content view's children; the title bar stays attached to the outer
        /// layout.
        /// </summary>
        public void close() {
            View.RemoveAllViews();
        }

        /********************************顯示網頁***********************************/

        public void uiConfigForWeb(string url)
        {
            // View's layout parameters must already hold its size, so this may only run after the
            // constructor's SetFrame; the zero-size view sits at View's centre and is handed to
            // the web view client along with fromJsLoading.
            MyView layoutForProgressDialog = new MyView(Controller);
            layoutForProgressDialog.SetFrame(View.LayoutParameters.Width / 2,
                    View.LayoutParameters.Height / 2,
                    0,0);
            MyActivityIndicatorView progressDialog = new MyActivityIndicatorView(Controller, View);
            layoutForProgressDialog.ClearBackgroundColor();
            View.AddSubview(layoutForProgressDialog);

            resultView = new MyWebView(Controller);

            // The web view is shorter than View by the status bar height.
            resultView.SetFrame(0, 0, View.LayoutParameters.Width, View.LayoutParameters.Height - Common.StatusBarHeight);
            resultView.SetMyWebViewClient(layoutForProgressDialog,
                    this.fromJsLoading);
            View.AddSubview(resultView);
            resultView.LoadUrl(url);

            // From here on, back presses are handed to PageBackForWeb, so the page's script
            // decides what back does.
            Controller.setBackPressedByJs = this.PageBackForWeb;
        }

        /// <summary>
        /// Asks the page script to go back; with no web view loaded the call does nothing.
        /// </summary>
        public void PageBackForWeb()
        {
            if (resultView != null)
            {
                resultView.EvaluateJavascript("javascript:WEB_COMMON.doBackPageByApp();");
            }
        }

        public void fromJsLoading(String Url)
        {
            String type = (Url).ToString().Split("?")[0];

            if ("app://action_finish".Equals(type))
            {
                Controller.ReturnToParent();
            }
            else if ("app://action_back".Equals(type))
            {
                // The hook is cleared before OnBackPressed, so this back press no longer points at
                // PageBackForWeb.
                Controller.setBackPressedByJs = null;
                Controller.OnBackPressed();
            }
            else if ("app://action_connect".Equals(type))
            {
                // Splitting on every '?' means only the text between the first and a second '?' is
                // used; values are then separated by '='.
                String info = (Url).ToString().Split("?")[1];
                String[] arr = info.Split("=");
                if ("segue".Equals(arr[0]))
                {
                    Controller.PerformSegue(arr[1], Controller);
                }
                else if ("setvariable".Equals(arr[0]))
                {
                    // Needs a second '=': "setvariable=Name=Value" sets Name to "Value" on the
                    // controller.
                    CommonFunction.setClassInfoByString(Controller, arr[1], arr[2]);
                }
                else if ("getvariable".Equals(arr[0]))
                {
                    object result = CommonFunction.getClassInfoByString(Controller, arr[1]);
                    // The reply calls doLinkPageByApp with the name and value; single quotes in
                    // the value become ’ so they cannot close the quoted JavaScript argument.
                    String js = string.Format("javascript:WEB_COMMON.doLinkPageByApp('{0}','{1}');", arr[1], result.ToString().Replace("'", "’"));
                    resultView.EvaluateJavascript(js);
                    Console.WriteLine(js);
                }
                else if("setmethod".Equals(arr[0]))
                {
                    // Arguments follow a second '=' and are comma-separated: "setmethod=Name=a,b"
                    // passes ["a","b"].
                    string[] objInfo = arr[2].Split(",");
                    CommonFunction.setClassMethod(Controller, arr[1], objInfo);
                }
                else if ("getmethod".Equals(arr[0]))
                {
                    string[] objInfo = arr[2].Split(",");
                    object ret = CommonFunction.getClassMethod(Controller, arr[1], objInfo);
                    // Unlike getvariable, this reply escapes the result with
                    // JavaScriptStringEncode.
                    String js = string.Format("javascript:WEB_COMMON.doLinkPageByApp('{0}','{1}');", arr[1], HttpUtility.JavaScriptStringEncode(ret.ToString()));
                    resultView.EvaluateJavascript(js);
                }
                else if ("chgtitle".Equals(arr[0]))
                {
                    if (LabelTitle != null) {
                        // The title arrives URL-encoded: "chgtitle=My%20Page" shows "My Page".
                        LabelTitle.SetText(HttpUtility.UrlDecode(arr[1]));
                    }
                }
            }
        }

        /// <summary>
        /// Returns a JSON string, or an empty string for an unknown command or when there is
        /// nothing to serialize; getnotification serializes Common.ListNotification only when
        /// Controller.ObjectData is non-null.
        /// </summary>
        public string GetMethodByJs(string info)
        {
            string result = string.Empty;
            if (info.Equals("getnotification"))
            {
                if (Controller.ObjectData != null)
                {
                    result = JsonConvert.SerializeObject(Common.ListNotification);
                }
            }
            else if (info.Equals("getrireki"))
            {
                // The file name ends with the user id, so each user has a separate file.
                String path = CommonFileNameConst.JSON_PATH_RIREKI + Common.UserId + ".json";
                JsonContent list = FileSystemForRireki.ReadJsonForRireki(path);
                if(list != null)
                {
                    result = JsonConvert.SerializeObject(list);
                }
            }
            
            return result;
        }

        /// <summary>
        /// Arguments are separated by double underscores: "deleterireki__key" gives
        /// ["deleterireki","key"], and setinfo expects two arguments, as in "setinfo__a__b".
        /// </summary>
        public void SetMethodByJs(string info)
        {
            string[] arr = info.Split("__");
            if ("deleterireki".Equals(arr[0]))
            {
                String path = CommonFileNameConst.JSON_PATH_RIREKI + Common.UserId + ".json";
                FileSystemForRireki.RemoveJsonForRireki(path, arr[1]);
            }
            else if ("clearuserinfo".Equals(arr[0]))
            {
                // The in-memory user info and the user file are both reset to a fresh entity,
                // keeping them in step.
                Common.UserInfoApp = new UserInfoEntity();
                FileSystemForUserInfo.
                    WriteJsonForUserInfo(CommonFileNameConst.JSON_PATH_USER, Common.UserInfoApp);
            }
            else if ("setinfo".Equals(arr[0]))
            {
                // The fetched info becomes the controller's ObjectData and is also written to the
                // per-user file; the cast throws if the result is not a BookMastInfoEntity.
                Controller.ObjectData = WebMstService.getBookMastInfo(Controller, arr[1], arr[2]);

                string strDataFile = CommonFileNameConst.JSON_PATH_BOOK_RIREKI + Common.UserId + ".json";
                FileSystemForBookRireki.
                    WriteJsonForRireki(strDataFile, Common.UserId, (BookMastInfoEntity)Controller.ObjectData);
            }
        }

        /// <summary>
        /// The page is notified before disposal, and the field is nulled so later back or close
        /// calls do nothing.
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
