// Stand-in for Android.Webkit.WebViewClient (Mono.Android): what the app hears of a WebView's pages.
using Android.Graphics;

namespace Android.Webkit
{
    public class WebViewClient : Java.Lang.Object
    {
        public virtual void OnPageStarted(WebView view, string url, Bitmap favicon)
        {
        }

        public virtual void OnPageFinished(WebView view, string url)
        {
        }

        // A page the page leads to (a redirect, a link): true keeps the web view from loading it.
        public virtual bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request) => false;

        // Without an answer from the app the page gets no credentials.
        public virtual void OnReceivedHttpAuthRequest(WebView view, HttpAuthHandler handler, string host, string realm) => handler.Cancel();
    }
}
