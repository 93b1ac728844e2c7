using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Bussiness.Base;
using Bussiness.Facade;
using Common.functions;
using Data.models.Request.User.Create;
using Data.models.Response.User.Create;
using Data.services.Result;
using QuavaTia.Droid.App.Consents;
using QuavaTia.Droid.App.Dialogs;
using QuavaTia.Droid.App.SSLExceptionManager;
using QuavaTia.Droid.App.Utils;
using QuavaTia.Droid.Modules.Core;
using QuavaTia.Droid.Modules.Main;
using Newtonsoft.Json;
using Plugin.Connectivity;

namespace QuavaTia.Droid.App.CompletionConsent
{
    /// <summary>
    /// Opened after a login whose account has required consents not yet given (their list is in
    /// DataManager.UserConsents). The user reads and accepts the terms and the privacy policy;
    /// Next records every consent as given and opens the main screen.
    /// </summary>
    [Activity(Theme = "@style/ThemeNoToolbar", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize, ScreenOrientation = ScreenOrientation.Portrait)]
    public class CompletionConsentActivity : BaseActivity
    {
        private LinearLayout llBtnBack;
        private TextView lblNameActivity;
        private CheckBox termsAndConditionCheck;
        private CheckBox privacyCheck;
        private Button termsAndConditionButton;
        private Button privacyButton;
        private Button btnCompletionConsentNext;

        public override int ProvideLayoutId() => Resource.Layout.activity_completion_consent;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(ProvideLayoutId());

            llBtnBack = FindViewById<LinearLayout>(Resource.Id.llBtnBack);
            lblNameActivity = FindViewById<TextView>(Resource.Id.lblNameActivity);
            termsAndConditionCheck = FindViewById<CheckBox>(Resource.Id.terms_and_condition_check);
            privacyCheck = FindViewById<CheckBox>(Resource.Id.privacy_check);
            termsAndConditionButton = FindViewById<Button>(Resource.Id.terms_and_condition_button);
            privacyButton = FindViewById<Button>(Resource.Id.privacy_button);
            btnCompletionConsentNext = FindViewById<Button>(Resource.Id.btnCompletionConsentNext);

            lblNameActivity.Text = Resources.GetString(Resource.String.completion_app_bar_title);
            llBtnBack.Visibility = ViewStates.Visible;
            llBtnBack.Click += (sender, e) => Finish();

            // The consent screen decides the final state of each box (see OnActivityResult).
            termsAndConditionCheck.Click += (sender, e) => OpenConsent("TERMS");
            termsAndConditionButton.Click += (sender, e) => OpenConsent("TERMS");
            privacyCheck.Click += (sender, e) => OpenConsent("PRIVACY");
            privacyButton.Click += (sender, e) => OpenConsent("PRIVACY");
            termsAndConditionCheck.CheckedChange += (sender, e) => UpdateNextButton();
            privacyCheck.CheckedChange += (sender, e) => UpdateNextButton();

            btnCompletionConsentNext.Click += (sender, e) => UpdateConsents();

            UpdateNextButton();
        }

        private void OpenConsent(string consent)
        {
            var intent = new Intent(this, typeof(ConsentsActivity));
            intent.PutExtra("CONSENT", consent);
            StartActivityForResult(intent, 0);
        }

        /// <summary>
        /// Ok ticks the box of the consent shown and Canceled clears it.
        /// </summary>
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            var consentType = data != null ? data.GetStringExtra("CONSENT") : "";
            if (resultCode != Result.Ok && resultCode != Result.Canceled)
            {
                return;
            }
            switch (consentType)
            {
                case "TERMS":
                    termsAndConditionCheck.Checked = resultCode == Result.Ok;
                    break;
                case "PRIVACY":
                    privacyCheck.Checked = resultCode == Result.Ok;
                    break;
            }
        }

        private void UpdateNextButton()
        {
            bool enabled = termsAndConditionCheck.Checked && privacyCheck.Checked;
            btnCompletionConsentNext.Background = Resources.GetDrawable(enabled ? Resource.Drawable.rgb_primary_button : Resource.Drawable.rgb_button_grey);
            btnCompletionConsentNext.SetTextColor(Resources.GetColor(enabled ? Resource.Color.RGBSecondaryButtonForegroundEVVANIX : Resource.Color.RGBPrimaryButtonForegroundEVVANIX));
            btnCompletionConsentNext.Enabled = enabled;
        }

        /// <summary>
        /// Every consent of the account is sent as given, as the registration does.
        /// </summary>
        private async void UpdateConsents()
        {
            if (!CrossConnectivity.Current.IsConnected)
            {
                ValidationAndroid.ShowErrorMessage(CommonsConstantsCO.MESSAGE_DIALOG_WITHOUTCONNECTION, this);
                return;
            }

            btnCompletionConsentNext.Enabled = false;
            LoadingDialog.ViewDialogoLoading(this);

            Consent[] consents = JsonConvert.DeserializeObject<RetrieveConsentsResponse>(DataManager.UserConsents).Consents;
            UpdateUserConsents request = new UpdateUserConsents
            {
                consents = consents.Select(consent => new UserConsents
                {
                    id = consent.Id,
                    group = consent.Group,
                    channel = "EVVANIX_APP_COL",
                    language = "es_ES",
                    given = true
                }).ToArray(),
                metadata = new Metadata
                {
                    language = "es_ES",
                    processChannel = "EVVANIX_APP_COL"
                }
            };

            ServiceResponse response = await BusinessBase<UserBusinessFacade>.Instance.UpdateUserConsents(request, DataManager.AccountInfoResponse.evvanixId);

            if (await SSLExceptionManagerCore.RetrieveResponse(response))
            {
                LoadingDialog.CloseDialogoLoading();
                return;
            }

            LoadingDialog.CloseDialogoLoading();
            btnCompletionConsentNext.Enabled = true;

            if (response.Success)
            {
                DataManager.LoginSilence = false;
                StartActivity(new Intent(this, typeof(MainActivity)));
                Finish();
            }
            else
            {
                ValidationAndroid.ShowErrorMessage(response, this);
            }
        }
    }
}
