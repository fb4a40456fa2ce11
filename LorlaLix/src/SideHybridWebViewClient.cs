using System;
using Android.Graphics;
using Android.Webkit;

namespace LorlaLix
{
    public class SideHybridWebViewClient : WebViewClient
    {
        public delegate void FromJsHandler(string url);
        BaseController Controller;
        private MyView waitingFor;
        private string pageUrl;   // アプリが開いたページ（app:// はこのページと同じオリジンからのみ受け付ける）
        /// <summary>
        /// The handler is static, so every new client replaces it for all instances.
        /// </summary>
        public static FromJsHandler FromJsLoading;
        MyActivityIndicatorView IndicatorView;
        public SideHybridWebViewClient(BaseController controller,MyView myView, FromJsHandler fromJsLoading, MyActivityIndicatorView indicatorView)
        {
            Controller = controller;
            waitingFor = myView;
            FromJsLoading = fromJsLoading;
            IndicatorView = indicatorView;
        }
        [Obsolete]
        public override bool ShouldOverrideUrlLoading(WebView view, string url)
        {
            var protocol = url.Substring(0, 6);
            if (protocol.Equals("app://"))
            {
                if (CommonFunction.IsSameOrigin(view.Url, pageUrl))
                {
                    FromJsLoading(url);
                }
            }
            else
            {
                view.LoadUrl(url);
            }
            return true;
        }

        public override void OnPageStarted(WebView view, string url, Bitmap favicon)
        {
            if (pageUrl == null)
            {
                pageUrl = url;
            }
            base.OnPageStarted(view, url, favicon);
        }

        public override void OnPageFinished(WebView view, string url)
        {
            // This runs on every finished load, including redirects and later pages.
            if (waitingFor != null)
            {
                waitingFor.SetHidden(true);
            }
            base.OnPageFinished(view, url);
            if (IndicatorView != null)
            {
                IndicatorView.StopAnimating();
            }
        }

    }
}
