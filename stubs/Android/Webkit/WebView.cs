// Stand-in for the Android platform (Mono.Android): Android.Webkit. No page is fetched or run: LoadUrl records
// "load <url>" and calls the client's OnPageStarted/OnPageFinished on the UI thread; scripts are recorded
// ("script <js>"). The host follows a link as the page would with NavigateAsLink (not in the real API).
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Widget;

namespace Android.Webkit
{
    public class WebView : AbsoluteLayout
    {
        WebViewClient client;

        public WebView(Context context) : base(context) { }

        public WebSettings Settings { get; } = new WebSettings();
        public string Url { get; private set; }

        public virtual void SetWebViewClient(WebViewClient client) => this.client = client;

        public virtual void LoadUrl(string url)
        {
            if (url.StartsWith("javascript:", StringComparison.OrdinalIgnoreCase))
            {
                AndroidHost.Record("script " + url.Substring("javascript:".Length));
                return;
            }
            Url = url;
            AndroidHost.Record("load " + url);
            var c = client;
            if (c != null)
                AndroidHost.Post(() =>
                {
                    c.OnPageStarted(this, url, null);
                    if (Url == url) c.OnPageFinished(this, url);
                });
        }

        public void EvaluateJavascript(string script, IValueCallback resultCallback)
        {
            AndroidHost.Record("script " + script);
            if (resultCallback != null) AndroidHost.Post(() => resultCallback.OnReceiveValue(new Java.Lang.String("null")));
        }

        public void Destroy() => client = null;

        /// <summary>Not in the real API: the host follows a link of the page as a user's tap would: the client's
        /// ShouldOverrideUrlLoading decides, else the URL is loaded. Returns true when the client took it.</summary>
        public bool NavigateAsLink(string url)
        {
#pragma warning disable CS0612 // the app overrides the (obsolete) string overload
            if (client != null && client.ShouldOverrideUrlLoading(this, url)) return true;
#pragma warning restore CS0612
            LoadUrl(url);
            return false;
        }
    }

    public class WebViewClient : Java.Lang.Object
    {
        [Obsolete]
        public virtual bool ShouldOverrideUrlLoading(WebView view, string url) => false;
        public virtual void OnPageStarted(WebView view, string url, Bitmap favicon) { }
        public virtual void OnPageFinished(WebView view, string url) { }
    }

    public class WebSettings : Java.Lang.Object
    {
        internal WebSettings() { }
        public bool JavaScriptEnabled { get; set; }
        public bool DomStorageEnabled { get; set; }
    }

    public class WebStorage : Java.Lang.Object
    {
        WebStorage() { }
        public static WebStorage Instance { get; } = new WebStorage();
        public void DeleteAllData() { }
    }

    public interface IValueCallback : Android.Runtime.IJavaObject
    {
        void OnReceiveValue(Java.Lang.Object value);
    }
}
