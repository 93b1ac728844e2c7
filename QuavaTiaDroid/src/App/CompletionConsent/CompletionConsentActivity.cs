/*
 * Needs only the two consent checks from ConsentsFormActivity. SetUpConsents is given
 * UpdateNextButton as its callback, and that method styles and enables Next when both checks are
 * ticked. Next sends the consents stored at login, all marked as given, through
 * UserBusinessFacade. On success it opens MainActivity and finishes; otherwise it shows the error.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using Bussiness.Base;
using Bussiness.Facade;
using Common.functions;
using Data.models.Request.User.Create;
using Data.models.Response.User.Create;
using Data.services.Result;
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
    public class CompletionConsentActivity : ConsentsFormActivity
    {
        private Button btnCompletionConsentNext;

        public override int ProvideLayoutId() => Resource.Layout.activity_completion_consent;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(ProvideLayoutId());
            btnCompletionConsentNext = FindViewById<Button>(Resource.Id.btnCompletionConsentNext);
            SetUpConsents(UpdateNextButton);
            btnCompletionConsentNext.Click += (sender, e) => UpdateConsents();

            UpdateNextButton();
        }

        private void UpdateNextButton()
        {
            // Both checks are required; the same flag picks the drawable, the text colour and
            // Enabled, so the button's look and state always agree.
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
            // When offline, the error shows before the button is disabled, so Next stays usable
            // for another try.
            if (!CrossConnectivity.Current.IsConnected)
            {
                ValidationAndroid.ShowErrorMessage(CommonsConstantsCO.MESSAGE_DIALOG_WITHOUTCONNECTION, this);
                return;
            }

            // Disabled while the call runs, so a second tap cannot send the request twice.
            btnCompletionConsentNext.Enabled = false;
            LoadingDialog.ViewDialogoLoading(this);

            // DataManager.UserConsents holds the consents reply as JSON text, which is
            // deserialized again here.
            Consent[] consents = JsonConvert.DeserializeObject<RetrieveConsentsResponse>(DataManager.UserConsents).Consents;
            // Each stored consent keeps its Id and Group and gets a fixed channel and language
            // with given set to true; three stored consents give a three-entry array.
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

            // When the SSL manager reports the response as handled, only the dialog is closed and
            // the method stops, so Next stays disabled.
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
                // Finishing removes this screen, so Back from the main screen does not return
                // here.
                Finish();
            }
            else
            {
                ValidationAndroid.ShowErrorMessage(response, this);
            }
        }
    }
}
