using CommonTool;
using System;
using System.Web;
using Android.Graphics;
using Android.Views;
using Android.Widget;

namespace LorlaLix
{
    /// <summary>
    /// 表示明細リストベースビューコントローラー
    /// </summary>
    public class BaseShowDetailList
    {

        //-------------------プロパティ-------------------

        //ビューコントローラー

        protected MyView View;

        protected BaseController Controller;

        protected MyScrollView ScrollView;


        /// <summary>
        /// Created only when the constructor receives a non-empty title; otherwise it stays null.
        /// </summary>
        private MyLabel LabelTitle;

        private MyWebView resultView;


        //-------------------初期設定-------------------

        protected BaseShowDetailList(RelativeLayout view, BaseController controller, string titleText)
        {
            //============== 共通情報 ==============

            this.Controller = controller;

            View = new MyView(Controller);


            if (!string.IsNullOrEmpty(titleText))
            {
                //タイトル
                LabelTitle = new MyLabel(this.Controller, titleText);
                LabelTitle.SetBackgroundColor(Color.Rgb(238, 238, 238));
                LabelTitle.SetNeedsResize(true);
                // The title height is a tenth of the screen width, e.g. 108 px on a 1080 px wide
                // screen, and the content view starts right below it.
                LabelTitle.SetFrame(0, 0, Common.ScreenWidth, Common.ScreenWidth / 10);
                LabelTitle.SetTextAlignment(GravityFlags.Center);
                LabelTitle.SetTextFontSize(CommonConst.INTERVAL * 18 / 20);

                view.AddView(LabelTitle);

                //スクロール
                View.SetFrame(0, Common.ScreenWidth / 10, Common.ScreenWidth, Common.ScreenHeight - Common.ScreenWidth / 10);
            }
            else
            {
                //スクロール
                View.SetFrame(0, 0, Common.ScreenWidth, Common.ScreenHeight);
            }

            View.SetBackgroundColor(Color.Rgb(238, 221, 238));

            view.AddView(View);

            ScrollView = new MyScrollView(Controller, View);
            // The scroll view height subtracts a quarter of the width from the full screen height,
            // whether or not a title is shown.
            ScrollView.SetFrame(0, 0, Common.ScreenWidth, Common.ScreenHeight - (Common.ScreenWidth / 4));
            ScrollView.ClearBackgroundColor();
            View.AddSubview(ScrollView);

        }

        /// <summary>
        /// 戻るボタン押下
        /// </summary>
        void btnReturn_Click(object sender, EventArgs e)
        {
            //スタート画面へ遷移する
            Controller.PerformSegue("to_start", Controller);

        }

        /// <summary>
        /// タイトル設定
        /// </summary>
        /// <param name="titleText"></param>
        public void SetTitleText(string titleText)
        {
            // Only usable when a title was given, since LabelTitle is null otherwise.
            LabelTitle.Text = titleText;
        }


        //-------------------------------------------------------------
        // WEB画面
        //-------------------------------------------------------------
        /// <summary>
        /// WEB画面作成
        /// </summary>
        /// <param name="url"></param>
        public void uiConfigForWeb(string url)
        {
            MyView waitingAreaView = new MyView(Controller);
            // A zero-size holder placed at the centre of the content view.
            waitingAreaView.SetFrame(View.LayoutParameters.Width / 2, View.LayoutParameters.Height / 2, 0, 0);
            MyActivityIndicatorView myActivityView = new MyActivityIndicatorView(Controller, View);
            waitingAreaView.ClearBackgroundColor();
            View.AddSubview(waitingAreaView);

            resultView = new MyWebView(Controller);
            resultView.SetFrame(0, 0, View.LayoutParameters.Width, View.LayoutParameters.Height - Common.StatusBarHeight);
            // fromJsLoading is passed to the web view client along with the holder.
            resultView.SetMyWebViewClient(waitingAreaView, fromJsLoading);

            View.AddSubview(resultView);
            resultView.LoadUrl(url);
            // From here on, the back key calls into the page instead of closing the activity.
            Controller.setBackPressedByJs = PageBackForWeb;

        }

        /// <summary>
        /// ページ戻しJS呼び出し
        /// </summary>
        public void PageBackForWeb()
        {
            if (resultView != null)
            {
                resultView.EvaluateJavascript("javascript:WEB_COMMON.doBackPageByApp();");

            }

        }

        /// <summary>
        /// Webページ使用JS定義
        /// </summary>
        /// <param name="Url"></param>
        public void fromJsLoading(string Url)
        {

            // Only the part before ? is compared, so query parameters do not affect which action
            // is chosen.
            if (Url.ToString().Split('?')[0].Equals("app://action_finish"))
            {

                //戻り先の処理を実施する
                Controller.ReturnToParent();

            }
            else if (Url.ToString().Split('?')[0].Equals("app://action_back"))
            {
                //Web画面のバックの場合、何もせず戻る
                Controller.setBackPressedByJs = null;
                // The handler is cleared first, so OnBackPressed takes the default path instead of
                // calling back into the page.
                Controller.OnBackPressed();
            }

            else if (Url.ToString().Split('?')[0].Equals("app://action_connect"))
            {

                //パラメタ情報取得
                string paramString = Url.ToString().Split('?')[1];

                string[] paramArray = paramString.Split('=');

                //以下パラメタ判定
                //次ページへ遷移
                if ("segue".Equals(paramArray[0]))
                {
                    Controller.PerformSegue(paramArray[1], Controller);
                }
                else if ("setvariable".Equals(paramArray[0]))
                {
                    //共通関数．文字列からクラスインスタンスに値をセット
                    CommonFunction.setClassInfoByString(Controller, paramArray[1], paramArray[2]);
                }
                else if ("getvariable".Equals(paramArray[0]))
                {
                    // Straight quotes in the value are replaced with ’ before it is placed inside
                    // the JS string literal.
                    object info = CommonFunction.getClassInfoByString(Controller, paramArray[1]);

                    //共通関数．文字列からクラスインスタンスの値を取得
                    string jsStr = string.Format("javascript:WEB_COMMON.doLinkPageByApp('{0}','{1}');", paramArray[1], info.ToString().Replace("'", "’"));
                    resultView.EvaluateJavascript(jsStr);

                    System.Console.Out.WriteLine(jsStr);

                }
                else if ("setmethod".Equals(paramArray[0]))
                {
                    // Method arguments are the comma-separated third part, e.g. setmethod=Name=a,b
                    // passes [a, b].
                    string[] args = paramArray[2].Split(",");
                    CommonFunction.setClassMethod(Controller, paramArray[1], args);
                }
                else if ("getmethod".Equals(paramArray[0]))
                {
                    string[] args = paramArray[2].Split(",");
                    object info = CommonFunction.getClassMethod(Controller, paramArray[1], args);
                    // Here the result is JavaScript-string-encoded rather than quote-replaced.
                    string jsStr = string.Format("javascript:WEB_COMMON.doLinkPageByApp('{0}','{1}');", paramArray[1], HttpUtility.JavaScriptStringEncode(info.ToString()));
                    resultView.EvaluateJavascript(jsStr);
                }
                else if ("chgtitle".Equals(paramArray[0]))
                {
                    if (LabelTitle != null)
                    {
                        // The new title arrives URL-encoded and is ignored when there is no title
                        // bar.
                        LabelTitle.SetText(HttpUtility.UrlDecode(paramArray[1]));
                    }
                }
            }
        }

        /// <summary>
        /// JSからのメソッド呼び出し
        /// </summary>
        /// <param name="info"></param>
        public void SetMethodByJs(string info)
        {
            // Parameters are separated by double underscores, e.g. listonlinevinfo__x__y. Results
            // replace Controller.ObjectData, and any other command changes nothing.
            string[] paramArray = info.Split("__");

            if ("listbookinfo".Equals(paramArray[0]))
            {
                Controller.ObjectData = WebMstService.getBookListInfoByBookCd(Controller, paramArray[1], paramArray[2], HttpUtility.UrlDecode(paramArray[3]), paramArray[4]);


            }
            else if ("listonlinevinfo".Equals(paramArray[0]))
            {
                Controller.ObjectData = WebOnvService.getOnlinevDetailListInfo(Controller, paramArray[1], paramArray[2], string.Empty);

            }


        }

        /// <summary>
        /// 画面クローズ処理
        /// </summary>
        public void PageCloseForWeb()
        {
            if (resultView != null)
            {

                //JS実施
                resultView.EvaluateJavascript("javascript:WEB_COMMON.doClosePageByApp();");

                // The page is told to close before the web view is disposed and dropped, so a
                // later call finds resultView null and does nothing.
                resultView.Dispose();
                resultView = null;

            }


        }


    }
}
