// Stand-in for Android.Webkit.WebView (Mono.Android): a page view with a history. Loading a page
// (by the app, or by the host: Android.Host.Device.Navigate, standing for what the user does in the
// page) tells the WebViewClient that the page started and finished. The stand-in fetches only pages
// of this machine (the backend replacement's), to follow their redirects as a web view does (a
// sign-in page that sends back its code); others are not fetched. A page that a page leads to (its
// redirect, the host's Navigate) is first offered to the WebViewClient, which may take it. The host
// sees the address, or the text of HTML the app loads itself, and the pages requested
// (Device.WebPages).
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Android.Content;
using Android.Util;
using Android.Views;

namespace Android.Webkit
{
    public class WebView : ViewGroup
    {
        readonly List<string> history = new List<string>();
        WebViewClient client = new WebViewClient();
        string shownText;
        bool destroyed;

        public WebView(Context context) : base(context)
        {
        }

        public WebView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public WebSettings Settings { get; } = new WebSettings();

        public string Url => history.Count > 0 ? history[history.Count - 1] : null;

        public void SetWebViewClient(WebViewClient client) => this.client = client ?? new WebViewClient();

        public void LoadUrl(string url)
        {
            shownText = null;
            Host.Device.RequestedPage(url);
            Load(url);
        }

        public void LoadDataWithBaseURL(string baseUrl, string data, string mimeType, string encoding, string historyUrl)
        {
            shownText = Regex.Replace(Regex.Replace(data ?? string.Empty, "<(br|/p|/div|/li|/h[1-6])[^>]*>", "\n", RegexOptions.IgnoreCase), "<[^>]+>", string.Empty);
            shownText = System.Net.WebUtility.HtmlDecode(shownText).Trim();
            Load(historyUrl ?? baseUrl ?? "about:blank");
        }

        public bool CanGoBack() => history.Count > 1;

        public void GoBack()
        {
            if (!CanGoBack()) return;
            history.RemoveAt(history.Count - 1);
            var url = history[history.Count - 1];
            history.RemoveAt(history.Count - 1);
            Load(url);
        }

        public void ClearHistory()
        {
            if (history.Count > 1) history.RemoveRange(0, history.Count - 1);
        }

        public void ClearCache(bool includeDiskFiles)
        {
        }

        public void ClearFormData()
        {
        }

        public void Destroy() => destroyed = true;

        // A page load: the client hears it start, and finish after the current UI work.
        internal void Load(string url)
        {
            if (destroyed) return;
            history.Add(url);
            client.OnPageStarted(this, url, null);
            var redirect = Host.Device.Redirect(url);
            Host.Device.Loop.Post(() =>
            {
                if (destroyed || Url != url) return;
                client.OnPageFinished(this, url);
                if (redirect != null) Navigate(redirect);
            });
        }

        // A page the page itself leads to (its redirect, or a link the user follows): the client
        // may take it, else it is requested and loads.
        internal void Navigate(string url)
        {
            if (destroyed || client.ShouldOverrideUrlLoading(this, new PageRequest(url))) return;
            Host.Device.RequestedPage(url);
            Load(url);
        }

        class PageRequest : Java.Lang.Object, IWebResourceRequest
        {
            public PageRequest(string url) => Url = Android.Net.Uri.Parse(url);

            public Android.Net.Uri Url { get; }
        }

        internal override void Describe(Host.ViewInfo info)
        {
            info.Text = shownText ?? Url;
        }
    }
}
