/*
 * Shows one notification in detail. The controller's ObjectData is parsed as NotificationEntity
 * JSON, and BackToInfo is set to "notification". If the entity has a link, a spinner and a WebView
 * are shown, and the WebView loads the link through a client that hides the spinner when a page
 * finishes. Otherwise the title, an optional small picture, the content and an optional large
 * picture are stacked in the scroll view. Each piece is placed one INTERVAL below the previous
 * one.
 */
using System;
using Android.Widget;
using Android.Content;
using Android.Views;
using Android.App;
using Android.OS;
using CommonTool;
using Android.Webkit;
using FileSystem;
using Newtonsoft.Json;

namespace LorlaLix
{
    public class ShowSetDetailForNotification : BaseShowSetDetail
    {


        private WebView resultView = null;

        public ShowSetDetailForNotification(RelativeLayout view, BaseController controller) : base(view, controller, LANG.getString("LANG_TITLE_NOTIFICATION"))
        {
            // ObjectData has its ToString called, so it must be set and must hold the notification
            // JSON.
            NotificationEntity notificationEntity = JsonConvert.DeserializeObject<NotificationEntity>(controller.ObjectData.ToString());

            //传递返回画面标识
            controller.BackToInfo = "notification";

            // A non-empty link selects the web page view; otherwise the entity's own fields are
            // laid out.
            if (notificationEntity != null && !string.IsNullOrEmpty(notificationEntity.linkUrl))
            {
                //配置APP
                uiConfigForURL();

                initForWebService(notificationEntity.linkUrl);
            }
            else
            {
                //配置APP
                uiConfig(notificationEntity);
            }

        }

        /** UI设置 **/
        public void uiConfig(NotificationEntity notificationEntity)
        {
            //タイトルを表示
            MyLabel notificationTitle = new MyLabel(Controller, notificationEntity.title);
            notificationTitle.SetTextAlignment(GravityFlags.Center);
            notificationTitle.SetTextFontSize(CommonConst.INTERVAL);
            notificationTitle.SetBackgroundColor(Android.Graphics.Color.White);
            notificationTitle.SetFrame(CommonConst.INTERVAL, CommonConst.INTERVAL, View.LayoutParameters.Width - 2 * CommonConst.INTERVAL, 2 * CommonConst.INTERVAL);
            ScrollView.AddSubview(notificationTitle);
            // tempCount is the running y cursor; each element is placed from it and then moves it
            // on.
            float tempCount = notificationTitle.GetRectPosition() + CommonConst.INTERVAL;

            //添加图片
            if (!String.IsNullOrEmpty(notificationEntity.minPic))
            {
                MyImageView myImageView = new MyImageView(Controller);
                myImageView.ClearBackgroundColor();
                myImageView.SetFrame(0, tempCount, Common.ScreenWidth, CommonConst.INTERVAL * 3);
                // The picture loads asynchronously into a frame whose size is already fixed at
                // three INTERVALs tall.
                BaseService.ShowUriPictureAsync(notificationEntity.minPic, myImageView, CommonConst.LOAD_TYPE_UIIMG);
                ScrollView.AddSubview(myImageView);
                tempCount = myImageView.GetRectPosition() + CommonConst.INTERVAL;
            }
            //コンテンツの内容
            MyLabel notificationContent = new MyLabel(Controller, (notificationEntity.content));
            notificationContent.SetMultiLines();
            notificationContent.SetTextFontSize(CommonConst.INTERVAL * 15 / 20);
            notificationContent.SetTextColor(Android.Graphics.Color.Gray);
            // The label sizes its own height to the text, so the cursor below follows the length
            // of the content.
            notificationContent.SetRectForAutoHeight(CommonConst.INTERVAL, tempCount, View.LayoutParameters.Width - 2 * CommonConst.INTERVAL);
            ScrollView.AddSubview(notificationContent);
            tempCount = notificationContent.GetRectPosition() + CommonConst.INTERVAL;

            //添加图片
            if (!String.IsNullOrEmpty(notificationEntity.bigPic))
            {
                MyImageView myImageView = new MyImageView(Controller);
                myImageView.ClearBackgroundColor();
                // The large picture is ScreenWidth tall and ScreenWidth - 2*INTERVAL wide, with
                // one INTERVAL of margin on each side.
                myImageView.SetFrame(CommonConst.INTERVAL, tempCount, Common.ScreenWidth - 2 * CommonConst.INTERVAL, Common.ScreenWidth);
                BaseService.ShowUriPictureAsync(notificationEntity.bigPic, myImageView, CommonConst.LOAD_TYPE_UIIMG);
                ScrollView.AddSubview(myImageView);
            }

        }

        /** WebUI设置 **/
        public void uiConfigForURL()
        {

            //显示水車
            MyView viewTemp = new MyView(Controller);
            // The spinner holder is a 2*INTERVAL square centred in the body.
            viewTemp.SetFrame((View.LayoutParameters.Width / 2) - CommonConst.INTERVAL, (View.LayoutParameters.Height / 2) - CommonConst.INTERVAL, 2 * CommonConst.INTERVAL, 2 * CommonConst.INTERVAL);
            MyActivityIndicatorView indicatorView = new MyActivityIndicatorView(Controller, viewTemp);
            viewTemp.ClearBackgroundColor();
            View.AddSubview(viewTemp);


            //画面装载
            resultView = new WebView(Controller);
            // 开启支持js
            resultView.Settings.JavaScriptEnabled = true;
            // The client receives the spinner holder so it can hide it once loading ends.
            resultView.SetWebViewClient(new HybridWebViewClient(Controller, viewTemp));
            resultView.LayoutParameters = new ViewGroup.LayoutParams(View.LayoutParameters.Width, View.LayoutParameters.Height);
            // An alpha of 0 makes the WebView background fully transparent.
            resultView.SetBackgroundColor(Android.Graphics.Color.Argb(0, 0, 0, 0));
            View.AddSubview(resultView);

        }

        /** webViewを作成 **/
        public void initForWebService(string linkUrl)
        {
            HwkTypeInfoEntity hwkTypeInfoEntity = JsonConvert.DeserializeObject<HwkTypeInfoEntity>((Controller.ObjectData != null) ? Controller.ObjectData.ToString() : null);
            //メッセージを取得する。
            // 执行加载页面
            resultView.LoadUrl(linkUrl);
        }

        /// <summary>
        /// Keeps navigation inside the WebView and turns one app URL into a return to the previous
        /// screen.
        /// </summary>
        public class HybridWebViewClient : WebViewClient
        {
            BaseController Controller = null;
            MyView waitingFor = null;

            public HybridWebViewClient(BaseController controller, MyView myView)
            {
                Controller = controller;
                waitingFor = myView;
            }

            /// <summary>
            /// This is the deprecated string overload of ShouldOverrideUrlLoading, hence the
            /// Obsolete mark.
            /// </summary>
            [System.Obsolete]
            public override bool ShouldOverrideUrlLoading(WebView view, string url)
            {
                if (url.Equals("app://action_finish"))
                {
                    //メニュー画面に戻る
                    Controller.ReturnToParent();
                }
                else
                {
                    view.LoadUrl(url);
                }

                return true;
            }

            public override void OnPageStarted(WebView view, string url, Android.Graphics.Bitmap favicon)
            {
                base.OnPageStarted(view, url, favicon);

            }

            public override void OnPageFinished(WebView view, string url)
            {
                //如果对等待窗口有赋值,进行隐藏
                if (waitingFor != null)
                {
                    // The holder is hidden, not removed, after every page finish, so it does not
                    // reappear for later loads.
                    waitingFor.SetHidden(true);
                }

                base.OnPageFinished(view, url);
            }
        }



    }
}
