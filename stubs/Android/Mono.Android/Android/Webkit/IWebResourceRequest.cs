// Stand-in for Android.Webkit.IWebResourceRequest (Mono.Android): a page the web view is about to
// request, as its WebViewClient hears of it.
namespace Android.Webkit
{
    public interface IWebResourceRequest
    {
        Android.Net.Uri Url { get; }
    }
}
