using System;
using Android.Widget;
using CommonTool;
using LorlaLix;
using System.Web;

namespace LorlaLix
{
    /// <summary>
    /// 宿題共用画面
    /// </summary>
    public class BaseShowHwkDetail
    {
        /// <summary>
        /// Content area, placed under the title bar, or over the whole screen when there is no
        /// title; subclasses add their own views to it.
        /// </summary>
        protected MyView View;
        protected BaseController Controller;
        /// <summary>
        /// Created only when the constructor receives a non-empty title, so it stays null
        /// otherwise.
        /// </summary>
        private MyLabel LabelTitle;
        /// <summary>
        /// Web view created by uiConfigForWeb and set back to null by PageCloseForWeb; the
        /// JavaScript calls check it for null first.
        /// </summary>
        private MyWebView resultView;

        protected BaseShowHwkDetail(RelativeLayout view, BaseController controller, string titleText)
        {
            // Swaps the shared screen sizes when the device reports portrait, so ScreenWidth is
            // the longer side for every later layout; for example 1080 by 1920 becomes 1920 by
            // 1080. The swap writes to Common, so it also holds for later screens.
            if (Common.ScreenWidth < Common.ScreenHeight)
            {
                var work = Common.ScreenWidth;
                Common.ScreenWidth = Common.ScreenHeight;
                Common.ScreenHeight = work;
            }
            Controller = controller;

            //メイン画面
            View = new MyView(Controller);
            float heightBase;
            heightBase = Common.ScreenHeight / 16;

            //タイトル
            if (!string.IsNullOrEmpty(titleText))
            {
                //title領域
                var titleView = new MyView(Controller);
                titleView.SetFrame(0, 0, Common.ScreenWidth, Common.ScreenWidth / 10);
                titleView.SetBackgroundColor(Android.Graphics.Color.Rgb(238, 238, 238));

                //topタイルラベル
                LabelTitle = new MyLabel(Controller);
                LabelTitle.SetBackgroundColor(Android.Graphics.Color.Rgb(238, 238, 238));
                LabelTitle.SetFrame(CommonConst.INTERVAL, 0, Common.ScreenWidth - 2 * CommonConst.INTERVAL, Common.ScreenHeight / 10);
                LabelTitle.SetTextAlignment(Android.Views.GravityFlags.Center);
                LabelTitle.SetTextFontSize(CommonConst.INTERVAL * 18 / 20);
                LabelTitle.Text = titleText;

                titleView.AddView(LabelTitle);
                view.AddView(titleView);

                View.SetFrame(0, Common.ScreenHeight / 10, Common.ScreenWidth, Common.ScreenHeight - Common.ScreenWidth / 10);
            }
            else
            {
                View.SetFrame(0, 0, Common.ScreenWidth, Common.ScreenHeight);
            }
            View.SetBackgroundColor(Android.Graphics.Color.White);
            view.AddView(View);
        }

        /// <summary>
        /// 戻るイベント
        /// </summary>
        private void btnReturn_Click(object sender, EventArgs e)
        {
            Controller.PerformSegue("to_hwk", Controller);
        }

        /// <summary>
        /// タイトル設定
        /// </summary>
        public void SetTitleText(string titleText)
        {
            LabelTitle.Text = titleText;
        }

        /// <summary>
        /// 画面クローズ
        /// </summary>
        public void close()
        {
            // Removes only the content area's children; the title bar stays in the parent layout.
            View.RemoveAllViews();
        }

        /// <summary>
        /// WEB表示UI制御
        /// </summary>
        public void uiConfigForWeb(string url)
        {
            //受光背景
            var activityIndicatorBackView = new MyView(Controller);
            // Zero-sized view at the centre of the content area, handed to the web view client
            // below together with the callback.
            activityIndicatorBackView.SetFrame(View.LayoutParameters.Width / 2, View.LayoutParameters.Height / 2, 0, 0);

            //受信中
            var activityIndicator = new MyActivityIndicatorView(Controller, View);
            activityIndicatorBackView.ClearBackgroundColor();
            View.AddSubview(activityIndicatorBackView);

            //resultView
            resultView = new MyWebView(Controller);
            // The web view fills the content width and the content height less the status bar
            // height.
            resultView.SetFrame(0, 0, View.LayoutParameters.Width, View.LayoutParameters.Height- Common.StatusBarHeight);
            resultView.SetMyWebViewClient(activityIndicatorBackView, this.fromJsLoading);

            View.AddSubview(resultView);

            //WEB読み出し
            resultView.LoadUrl(url);

            // From here on, the controller's back action is handed to PageBackForWeb so the page
            // can go back itself; action_back in fromJsLoading clears this hook again.
            Controller.setBackPressedByJs = PageBackForWeb;
        }

        /// <summary>
        /// Web画面をバックする
        /// </summary>
        public void PageBackForWeb()
        {
            if (resultView != null)
            {
                resultView.EvaluateJavascript("javascript:WEB_COMMON.doBackPageByApp();");
            }
        }

        /// <summary>
        /// JS呼び出しJAVA画面
        /// </summary>
        /// <param name="Url">Url app://FinishView</param>
        public void fromJsLoading(string Url)
        {
            string AppUrl = Url.ToString().Split("?")[0];

            if (AppUrl.Equals("app://action_finish"))
            {
                //画面閉じる(上へ戻る)
                Controller.ReturnToParent();
                return;
            }
            else if (AppUrl.Equals("app://action_back"))
            {
                //画面閉じる(上へ戻る)
                Controller.setBackPressedByJs = null;
                Controller.OnBackPressed();
                return;
            }
            else if (AppUrl.Equals("app://action_connect"))
            {
                // Requires a query after '?'. It is split on every '=', so the first part names
                // the command and the rest are its arguments; for example setvariable=score=10
                // gives setvariable, score and 10.
                string query = Url.ToString().Split("?")[1];
                string[] paramList = query.Split("=");

                if ("segue".Equals(paramList[0]))
                {
                    //画面遷移
                    Controller.PerformSegue(paramList[1], Controller);
                }
                else if ("setvariable".Equals(paramList[0]))
                {
                    CommonFunction.setClassInfoByString(Controller, paramList[1], paramList[2]);
                }
                else if ("getvariable".Equals(paramList[0]))
                {
                    //クラス変数取得
                    var ret = CommonFunction.getClassInfoByString(Controller, paramList[1]);
                    // Sends the name and value back to the page through doLinkPageByApp; single
                    // quotes in the value become a full-width quote so they cannot close the
                    // JavaScript string literal.
                    string jsStr = string.Format("javascript:WEB_COMMON.doLinkPageByApp('{0}','{1}');", paramList[1], ret.ToString().Replace("'", "’"));

                    resultView.EvaluateJavascript(jsStr);
                    System.Console.Out.WriteLine(jsStr);

                }
                else if ("setmethod".Equals(paramList[0]))
                {
                    // The third part is a comma-separated argument list; for example
                    // setmethod=name=a,b gives the arguments a and b.
                    var paramTemp = paramList[2].Split(",");
                    CommonFunction.setClassMethod(Controller, paramList[1], paramTemp);

                }
                else if ("getmethod".Equals(paramList[0]))
                {
                    //クラスメソッド取得
                    var paramTemp = paramList[2].Split(",");
                    var ret = CommonFunction.getClassMethod(Controller, paramList[1], paramTemp);
                    // The method result is escaped with JavaScriptStringEncode before it goes into
                    // the quoted literal.
                    string jsStr = string.Format("javascript:WEB_COMMON.doLinkPageByApp('{0}','{1}');", paramList[1], HttpUtility.JavaScriptStringEncode(ret.ToString()));

                    resultView.EvaluateJavascript(jsStr);
                }
                else if ("chgtitle".Equals(paramList[0]))
                {
                    if (LabelTitle != null)
                    {
                        // The new title arrives URL-encoded; nothing changes when the screen was
                        // built without a title.
                        LabelTitle.SetText(HttpUtility.UrlDecode(paramList[1]));
                    }
                }
            }
        }

        /// <summary>
        /// 画面を閉じる(Web側)
        /// </summary>
        public void PageCloseForWeb()
        {
            if (resultView != null)
            {
                resultView.EvaluateJavascript("javascript:WEB_COMMON.doClosePageByApp();");

                // The page is told to close before the web view is disposed; clearing the field
                // afterwards makes later PageBackForWeb calls do nothing.
                resultView.Dispose();
                resultView = null;
            }
        }
    }
}
