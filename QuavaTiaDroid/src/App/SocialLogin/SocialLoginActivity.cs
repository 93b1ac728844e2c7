/*
 * Runs a social-provider sign-in inside a WebView. OnCreate clears cookies, cache, history and
 * form data, then loads the provider URL built from the "IDP" intent extra. ExtendWebViewClient
 * watches navigations: when one targets the app's redirect address (same scheme, host and port),
 * it takes the "code" query value, destroys the WebView and hands the code to
 * SocialLoginPresenter, which finishes the login and the navigation. Finished pages named like the
 * site's own login pages send the user to LoginActivity instead. The Back key walks the WebView
 * history before closing the screen.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Net;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Bussiness.Facade;
using Common.functions;
using Common_Android.CrossSectionalComponents.CrossViewControllers;
using Data.models.Response.User.Create;
using QuavaTia.Droid.App.Utils;
using QuavaTia.Droid.Modules.Core;
using QuavaTia.Droid.Modules.Main;
using Newtonsoft.Json;
using System;
using static Android.App.ActionBar;
using static Android.Webkit.WebViewClient;

namespace QuavaTia.Droid.App.SocialLogin
{
    [Activity(Theme = "@style/Theme.AppCompat.Light.NoActionBar",
        ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize, ScreenOrientation = ScreenOrientation.Portrait)]
    public class SocialLoginActivity : BaseActivity, ISocialLoginView
    {
        /// <summary>
        /// Back steps back through the WebView's pages and finishes the activity only when no
        /// earlier page is left. If the WebView cannot be found, nothing happens.
        /// </summary>
        public override bool OnKeyDown(Keycode keyCode, KeyEvent e)
        {
            if (keyCode == Keycode.Back)
            {
                var wb_loginFacebook = FindViewById<WebView>(Resource.Id.wb_loginFacebook);
                if (wb_loginFacebook != null)
                {
                    if (wb_loginFacebook.CanGoBack())
                    {
                        wb_loginFacebook.GoBack();
                    }
                    else
                    {
                        Finish();
                    }
                }
            }
            return true;
        }

        public const string USER_AGENT = "Mozilla/5.0 (Linux; Android 10) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/83.0.4103.106 Mobile Safari/537.36";
        /// <summary>
        /// The activity builds its own presenter rather than using SocialLoginPresenter.Instance,
        /// and gives that same object to the web client, which runs the login with it.
        /// </summary>
        SocialLoginPresenter presenter = new SocialLoginPresenter();

        public override int ProvideLayoutId() => Resource.Layout.activity_loginfacebook;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(ProvideLayoutId());

            // The "IDP" extra picks the identity provider. The login URL is built from it together
            // with the fixed "CO" value, which the presenter's SocialLogin call also passes.
            string idp = Intent.GetStringExtra("IDP");
            string authUrl = UserBusinessFacade.GetURLSocialLogin(idp, "CO");

            var webView = FindViewById<WebView>(Resource.Id.wb_loginFacebook);
            webView.Settings.UserAgentString = USER_AGENT;
            // Third-party cookies are refused, and stored and session cookies are removed and
            // flushed, so the provider page starts without a session left by an earlier sign-in.
            CookieManager cookie = CookieManager.Instance;
            cookie.SetAcceptThirdPartyCookies(webView, false);
            cookie.RemoveAllCookies(null);
            cookie.Flush();
            cookie.RemoveSessionCookie();

            // SafeBrowsingEnabled exists on WebSettings only from API level 26, hence the version
            // check.
            if ((int)Build.VERSION.SdkInt >= 26)
            {
                webView.Settings.SafeBrowsingEnabled = false;
            }
            // Cache, history and saved form data are cleared and turned off, so the WebView keeps
            // nothing typed into the provider page.
            webView.Settings.CacheMode = CacheModes.NoCache;
            webView.Settings.SetAppCacheEnabled(false);
            webView.ClearHistory();
            webView.ClearCache(true);
            webView.ClearFormData();
            webView.Settings.SaveFormData = false;
            webView.Settings.SavePassword = false;
            // The client is attached before LoadUrl so that even the first redirect of the page
            // load passes through ShouldOverrideUrlLoading.
            webView.SetWebViewClient(new ExtendWebViewClient(this, presenter));
            webView.LoadUrl(authUrl);
            webView.Settings.JavaScriptEnabled = false;
            webView.Settings.BuiltInZoomControls = true;
            webView.Settings.SetSupportZoom(true);
            webView.ScrollBarStyle = ScrollbarStyles.OutsideOverlay;
            webView.ScrollbarFadingEnabled = false;
        }

        public void ShowDismissibleDialog(string message)
        {
            MessageActionDismissDialog.ViewDialog(this, message);
        }

        public void NavigateToMainActivity()
        {
            StartActivity(new Intent(this, typeof(MainActivity)));
        }
    }

    /// <summary>
    /// Takes the redirect back to the app before it is requested, and watches finished page loads
    /// for it and for the site's own login pages.
    /// </summary>
    internal class ExtendWebViewClient : WebViewClient
    {
        /// <summary>
        /// Navigations are compared against this value by scheme, host and port only, never by path
        /// or query.
        /// </summary>
        private const string RedirectUrl = "http://app-redirect.example:3333";

        private readonly Activity activity;
        private readonly SocialLoginPresenter presenter;

        public ExtendWebViewClient(Activity activity, SocialLoginPresenter presenter)
        {
            this.activity = activity;
            this.presenter = presenter;
        }

        /// <summary>
        /// Reached for each finished page load, and also called directly by
        /// ShouldOverrideUrlLoading for the redirect, which is never loaded. Being an async void
        /// override it cannot be awaited, so the login it starts keeps running after the WebView
        /// callback has returned.
        /// </summary>
        public override async void OnPageFinished(WebView view, string url)
        {
            var myurl = RedirectUrl;
            var tag = "evvanix";

            // Only the text before the first '?' is logged, so the query string carrying the code
            // stays out of the log.
            Log.Warn(tag, url?.Split('?')[0]);

            if (IsRedirectUrl(url, myurl))
            {
                Android.Net.Uri uri = Android.Net.Uri.Parse(url);
                // QueryParameterNames holds each name once, so the loop finds "code" at most once
                // and GetQueryParameter returns its first value. For a redirect ending in
                // ?state=x&code=abc, the code is "abc".
                var parameterNames = uri.QueryParameterNames;
                var getCodeParam = "";

                foreach (String parameterName in parameterNames)
                {
                    if (parameterName.Equals("code"))
                    {
                        getCodeParam = uri.GetQueryParameter(parameterName);
                    }
                }

                // A redirect without a code, or with an empty one, is ignored and the WebView
                // stays on screen.
                if (!string.IsNullOrEmpty(getCodeParam))
                {
                    try
                    {
                        // The WebView is destroyed before the login call, so it cannot be used
                        // while the presenter works. Any exception from the login, such as a token
                        // without an email claim, is shown as an error message.
                        view.Destroy();
                        await presenter.PerformSocialLogin(activity, getCodeParam, myurl);
                        if (SSLExceptionManager.SSLExceptionManagerCore.IsRunningProcess()) return;
                    }
                    catch (Exception e)
                    {
                        ShowErrorMessage(e.Message);
                    }
                }
            }
            else if (url.Contains("Ingresar.html") || url.Contains("AccessMyEvvanix.html"))
            {
                view.Destroy();
                activity.StartActivity(new Intent(activity, typeof(Login.LoginActivity)));
            }


        }

        /// <summary>
        /// The redirect back to the app carries the code over plain http, so it is handled here,
        /// as a finished page, and never requested.
        /// </summary>
        public override bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request)
        {
            // Returning false lets the WebView load any other URL itself. For the redirect,
            // returning true stops the load and the URL goes straight to OnPageFinished.
            if (!IsRedirectUrl(request.Url.ToString(), RedirectUrl)) return false;
            OnPageFinished(view, request.Url.ToString());
            return true;
        }

        /// <summary>
        /// Uri.Port is -1 when a URL gives no port, so a redirect written without a port number
        /// does not match a constant that names one.
        /// </summary>
        private static bool IsRedirectUrl(string url, string redirectUrl)
        {
            Android.Net.Uri expected = Android.Net.Uri.Parse(redirectUrl);
            Android.Net.Uri actual = Android.Net.Uri.Parse(url);
            return string.Equals(actual.Scheme, expected.Scheme, StringComparison.OrdinalIgnoreCase)
                && string.Equals(actual.Host, expected.Host, StringComparison.OrdinalIgnoreCase)
                && actual.Port == expected.Port;
        }

        /// <summary>
        /// Every HTTP authentication challenge, from any host or realm, is answered by proceeding
        /// with the fixed credentials.
        /// </summary>
        public override void OnReceivedHttpAuthRequest(WebView view, HttpAuthHandler handler, string host, string realm)
        {
            handler.Proceed("<HTTP_AUTH_USER>", "<HTTP_AUTH_PASSWORD>");
        }

        public void ShowErrorMessage(string message)
        {
            ValidationAndroid.ShowErrorMessage(message, activity);
        }
    }
}
