/*
 * Shows one consent text, either terms or privacy, chosen by the "CONSENT" string extra, and
 * reports the user's answer to the caller as an activity result. OnCreate binds the views, sets a
 * Canceled result up front and then starts GetConstents. GetConstents waits on a worker thread for
 * the consents JSON in DataManager.UserConsents, parses it, fills the title and WebView, and only
 * then wires the agree and disagree buttons. Every result carries the same "CONSENT" value back:
 * Ok for agree, and Canceled for disagree, Back or a failed load.
 */
#region Namespaces
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Data.models.Response.User.Create;
using QuavaTia.Droid.App.Dialogs;
using QuavaTia.Droid.Modules.Core;
using Newtonsoft.Json;
#endregion

namespace QuavaTia.Droid.App.Consents
{
    [Activity(Theme = "@style/ThemeNoToolbar", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize, ScreenOrientation = ScreenOrientation.Portrait)]
    public class ConsentsActivity : BaseActivity
    {
        #region ------------------ Variables ------------------
        private LinearLayout backButton;
        private LinearLayout botomView;
        private TextView appBarTitle;
        private Button agreeButton;
        private Button disagreeButton;
        private WebView webView;
        #endregion

        #region ------------------ Life cycle methods ------------------
        public override int ProvideLayoutId() => Resource.Layout.activity_consents;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(ProvideLayoutId());

            backButton = FindViewById<LinearLayout>(Resource.Id.llBtnBack);
            appBarTitle = FindViewById<TextView>(Resource.Id.lblNameActivity);

            agreeButton = FindViewById<Button>(Resource.Id.btnAgree);
            disagreeButton = FindViewById<Button>(Resource.Id.btnDisagree);

            botomView = FindViewById<LinearLayout>(Resource.Id.llbottomView);

            webView = FindViewById<WebView>(Resource.Id.webView);

            // The click handler stays attached, but the visibility is set to Gone right after, so
            // the back control is not shown on this screen.
            backButton.Visibility = ViewStates.Visible;
            backButton.Click += (a, b) => {
                Finish();
            };

            backButton.Visibility = ViewStates.Gone;

            // Leaving with Back answers Canceled for the consent shown, as declining does.
            SetResult(Result.Canceled, new Intent().PutExtra("CONSENT", Intent.GetStringExtra("CONSENT")));

            GetConstents();
        }
        #endregion


        #region Private Methods
        /// <summary>
        /// Runs as async void from OnCreate. The loading dialog stays up until the content is in
        /// place, and a null JSON string closes the activity with the Canceled result preset in
        /// OnCreate.
        /// </summary>
        public async void GetConstents() {
            ShowLoading();
            var consentsString = await Task.Run(() => LoadConsents());

            if (consentsString != null) {
                var consent = JsonConvert.DeserializeObject<RetrieveConsentsResponse>(consentsString).Consents;
                var consentType = Intent.GetStringExtra("CONSENT");
                // Expects at least two consents and tests only the first title, case-sensitively.
                // Example: titles "Privacy Policy" and "Terms of Use" give terms from entry 1 and
                // privacy from entry 0. With a single entry, whichever line falls back to index 1
                // throws.
                var termsAndConditions = consent[0].Title.Contains("Terms") ? consent[0].Description : consent[1].Description;
                var privacy = consent[0].Title.Contains("Privacy") ? consent[0].Description : consent[1].Description;
                // Only the exact value "TERMS" selects the terms title and text, and any other
                // value shows privacy. A missing extra makes Equals throw a
                // NullReferenceException.
                appBarTitle.Text = consentType.Equals("TERMS") ? "TÉRMINOS Y CONDICIONES" : "CONDICIONES DE PRIVACIDAD";
                var currentContent = consentType.Equals("TERMS") ? termsAndConditions : privacy;
                // The consent HTML is rendered as an inline document with scripts off and a null
                // base URL.
                webView.Settings.JavaScriptEnabled = false;
                webView.LoadDataWithBaseURL(null, currentContent, "text/html; charset=utf-8", "UTF-8", null);

                // Handlers are attached only after the text loads, so taps before then do nothing.
                // Both handlers pass the consent type read above back in the result.
                disagreeButton.Click += (a, b) => { 
                    BtnDeclineClick(consentType); 
                };
                agreeButton.Click += (a, b) => { 
                    BtnAcceptClick(consentType); 
                };

                HideLoading();
            } else {
                this.Finish();
            }
        }

        /// <summary>
        /// Returns only once DataManager.UserConsents is non-null. The caller runs it on a
        /// background thread, so the UI thread does not wait.
        /// </summary>
        private string LoadConsents() {
            var loadConsentsResult = "";
            do
            {
                loadConsentsResult = Common.functions.DataManager.UserConsents;
            } while (loadConsentsResult == null);

            if (loadConsentsResult != null)
            {
                return loadConsentsResult;
            }

            return null;
        }

        /// <summary>
        /// Replaces the Canceled result preset in OnCreate with Ok, then closes.
        /// </summary>
        private void BtnAcceptClick(string consent) {
            var data = new Intent();
            data.PutExtra("CONSENT", consent);
            SetResult(Result.Ok, data);
            Finish();
        }

        /// <summary>
        /// Sets the same Canceled result that OnCreate preset, then closes.
        /// </summary>
        private void BtnDeclineClick(string consent)
        {
            var data = new Intent();
            data.PutExtra("CONSENT", consent);
            SetResult(Result.Canceled, data);
            Finish();
        }
        #endregion

        #region Loading Dialog
        /// <summary>
        /// These helpers bracket GetConstents: ShowLoading runs at its start, and HideLoading runs
        /// once the buttons are wired.
        /// </summary>
        public void ShowLoading() => LoadingDialog.ViewDialogoLoading(this);
        public void HideLoading() => LoadingDialog.CloseDialogoLoading();
        #endregion
    }
}
