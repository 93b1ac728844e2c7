// Stand-in for Android.Webkit.CookieManager (Mono.Android): the WebViews' cookies; the stand-in
// fetches no pages, so there are none to keep.
namespace Android.Webkit
{
    public class CookieManager : Java.Lang.Object
    {
        CookieManager()
        {
        }

        public static CookieManager Instance { get; } = new CookieManager();

        public void SetAcceptThirdPartyCookies(WebView webview, bool accept)
        {
        }

        public void RemoveAllCookies(IValueCallback callback) => callback?.OnReceiveValue(new Java.Lang.Object());

        public void RemoveSessionCookie()
        {
        }

        public void Flush()
        {
        }
    }
}
