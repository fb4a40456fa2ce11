using Android.Graphics;
using Android.Webkit;

namespace LorlaLix
{
    public class HybridWebViewClient : WebViewClient
    {
        private BaseController Controller;
        private MyView waitingFor;
        private string pageUrl;   // アプリが開いたページ（app:// はこのページと同じオリジンからのみ受け付ける）

        public FromJsHandler FromJsLoading;

        public HybridWebViewClient(BaseController controller, MyView myView, FromJsHandler fromJsLoading)
        {
            this.Controller = controller;
            this.waitingFor = myView;
            FromJsLoading = fromJsLoading;
        }

        [System.Obsolete]
        public override bool ShouldOverrideUrlLoading(WebView view, string url)
        {
            if (url.Substring(0, 6).Equals("app://"))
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

        //Android WebView加载完毕回调
        public override void OnPageFinished(WebView view, string url)
        {
            if (waitingFor != null)
            {
                waitingFor.SetHidden(true);
            }
            base.OnPageFinished(view, url);
        }

        public delegate void FromJsHandler(string url);

    }
}
