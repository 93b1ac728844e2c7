// Stand-in for Android.Webkit.WebSettings (Mono.Android): a WebView's settings, kept.
namespace Android.Webkit
{
    public class WebSettings : Java.Lang.Object
    {
        internal WebSettings()
        {
        }

        public bool JavaScriptEnabled { get; set; }

        /// <summary>
        /// Null until set here; Android returns the default user agent.
        /// </summary>
        public string UserAgentString { get; set; }

        public bool SafeBrowsingEnabled { get; set; } = true;

        public CacheModes CacheMode { get; set; } = CacheModes.Default;

        public bool SaveFormData { get; set; } = true;

        public bool SavePassword { get; set; }

        public bool BuiltInZoomControls { get; set; }

        internal bool AppCacheEnabled { get; private set; }

        internal bool SupportZoom { get; private set; } = true;

        public void SetAppCacheEnabled(bool flag) => AppCacheEnabled = flag;

        public void SetSupportZoom(bool support) => SupportZoom = support;
    }
}
