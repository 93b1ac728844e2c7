using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Widget;
using Bussiness.Base;
using Bussiness.Facade;
using Common.functions;
using Data.models.Request.User.Create;
using Data.models.Response.User.Create;
using Data.models.Session;
using Data.services.Result;
using QuavaTia.Droid.App.Dialogs;
using QuavaTia.Droid.App.Merge;
using QuavaTia.Droid.App.SSLExceptionManager;
using QuavaTia.Droid.App.Utils;
using Newtonsoft.Json;
using Plugin.Connectivity;

namespace QuavaTia.Droid.App.Register
{
    /// <summary>
    /// Presenter of the code screen that closes a registration or a legacy account migration. The
    /// account to create was prepared in DataManager by the previous screen: CreateAccountBody for
    /// a registration, MigrationAccountBody (with the migration token) for a migration.
    /// </summary>
    public class VerifyCheckInPresenter
    {
        private const int CODE_LENGTH = 6;

        private static VerifyCheckInPresenter instance;
        public static VerifyCheckInPresenter Intance
        {
            get
            {
                if (instance == null)
                {
                    instance = new VerifyCheckInPresenter();
                }
                return instance;
            }
        }

        /// <summary>
        /// A pending migration token with a prepared migration body means the code closes a
        /// migration; otherwise it closes a registration.
        /// </summary>
        public bool IsMigration()
        {
            return !string.IsNullOrEmpty(DataManager.MigrationToken) && DataManager.MigrationAccountBody != null;
        }

        /// <summary>
        /// The OTP process of the code sent by the previous screen, used again by Resend.
        /// </summary>
        public string GetOTPProcess()
        {
            return IsMigration() ? "MIGRATION" : "REGISTRATION";
        }

        public void SetTextActivity(TextView lblVerify)
        {
            if (!string.IsNullOrEmpty(DataManager.Phone))
            {
                lblVerify.Text = "Ingresa el código de verificación que te enviamos por SMS al celular " + DataManager.Phone + ".";
            }
        }

        /// <summary>
        /// Finish is enabled only while the code has exactly six characters.
        /// </summary>
        public void TextChangeEditText(Activity activity, EditText txtVerifyCode, Button btnVerifyFinish)
        {
            if (txtVerifyCode.Text.Trim().Length == CODE_LENGTH)
            {
                btnVerifyFinish.Background = activity.Resources.GetDrawable(Resource.Drawable.bg_enabled);
                btnVerifyFinish.SetTextColor(activity.Resources.GetColor(Resource.Color.btn_next_text_hover));
                btnVerifyFinish.Enabled = true;
            }
            else
            {
                btnVerifyFinish.Background = activity.Resources.GetDrawable(Resource.Drawable.spinner_bg_blue);
                btnVerifyFinish.SetTextColor(activity.Resources.GetColor(Resource.Color.btn_next_text_nohover));
                btnVerifyFinish.Enabled = false;
            }
        }

        /// <summary>
        /// Checks the code, then creates the account (registration) or migrates the legacy account
        /// (migration). A wrong or expired code, or a failed creation, shows its message and the
        /// screen stays open.
        /// </summary>
        public async void ClickVerifyFinish(Activity activity, EditText txtVerifyCode, Button btnVerifyFinish)
        {
            if (!CrossConnectivity.Current.IsConnected)
            {
                ValidationAndroid.ShowErrorMessage(CommonsConstantsCO.MESSAGE_DIALOG_WITHOUTCONNECTION, activity);
                return;
            }

            btnVerifyFinish.Enabled = false;
            LoadingDialog.ViewDialogoLoading(activity);

            VerifyOTPBody verifyOTPBody = ValidationAndroid.VerifyOTPBody(txtVerifyCode.Text.Trim());
            ServiceResponse responseOTP = await BusinessBase<UserBusinessFacade>.Instance.VerifyOTP(verifyOTPBody);

            if (await SSLExceptionManagerCore.RetrieveResponse(responseOTP))
            {
                LoadingDialog.CloseDialogoLoading();
                return;
            }

            if (!IsSuccess(responseOTP))
            {
                Finish(activity, btnVerifyFinish);
                ValidationAndroid.ShowErrorMessage(responseOTP, activity);
                return;
            }

            if (IsMigration())
            {
                await MigrateAccount(activity, btnVerifyFinish);
            }
            else
            {
                await CreateAccount(activity, btnVerifyFinish);
            }
        }

        /// <summary>
        /// Creates the account of the registration; on success the user is told and taken to the
        /// login screen to sign in with the new credentials.
        /// </summary>
        private async Task CreateAccount(Activity activity, Button btnVerifyFinish)
        {
            ServiceResponse response = await BusinessBase<UserBusinessFacade>.Instance.CreateNewAccountUID(DataManager.CreateAccountBody);

            if (await SSLExceptionManagerCore.RetrieveResponse(response))
            {
                LoadingDialog.CloseDialogoLoading();
                return;
            }

            Finish(activity, btnVerifyFinish);

            if (response.Success)
            {
                string json = JsonConvert.SerializeObject(response.ResponseBody);
                NewAccountResponseDTT newAccount = JsonConvert.DeserializeObject<NewAccountResponseDTT>(json);
                DataManager.EvvanixId = newAccount?.evvanixId;
                ShowRegistrationSuccess(activity);
            }
            else
            {
                ValidationAndroid.ShowErrorMessage(response, activity);
            }
        }

        /// <summary>
        /// Migrates the legacy account into a new account. Other legacy accounts found for the
        /// same e-mail or phone are offered on the merge screen; without any, the migration is
        /// closed at once (notification and automatic sign-in).
        /// </summary>
        private async Task MigrateAccount(Activity activity, Button btnVerifyFinish)
        {
            ServiceResponse response = await BusinessBase<UserBusinessFacade>.Instance.MigrationAccount(DataManager.MigrationAccountBody);

            if (await SSLExceptionManagerCore.RetrieveResponse(response))
            {
                LoadingDialog.CloseDialogoLoading();
                return;
            }

            if (!response.Success)
            {
                Finish(activity, btnVerifyFinish);
                ValidationAndroid.ShowErrorMessage(response, activity);
                return;
            }

            string json = JsonConvert.SerializeObject(response.ResponseBody);
            NewAccountResponseDTT newAccount = JsonConvert.DeserializeObject<NewAccountResponseDTT>(json);
            DataManager.EvvanixId = newAccount?.evvanixId;

            bool hasLegacyAccounts = DataManager.UserAccounts?.Users != null && DataManager.UserAccounts.Users.Any(user => !user.isEvvanixId);
            if (hasLegacyAccounts)
            {
                Finish(activity, btnVerifyFinish);
                activity.StartActivity(new Intent(activity, typeof(MergeActivity)));
            }
            else
            {
                // Merging no account runs only the closing steps of the migration.
                LoadingDialog.CloseDialogoLoading();
                MergePresenter.Intance.ClickButtonMergeNext(activity, new Dictionary<Account, bool>(), btnVerifyFinish);
            }
        }

        private static bool IsSuccess(ServiceResponse response)
        {
            if (!response.Success)
            {
                return false;
            }
            string json = JsonConvert.SerializeObject(response.ResponseBody);
            VerifyOTPResponse body = JsonConvert.DeserializeObject<VerifyOTPResponse>(json);
            return body != null && body.success;
        }

        private static void Finish(Activity activity, Button btnVerifyFinish)
        {
            LoadingDialog.CloseDialogoLoading();
            btnVerifyFinish.Enabled = true;
        }

        private static void ShowRegistrationSuccess(Activity activity)
        {
            AlertDialog.Builder builder = new AlertDialog.Builder(activity);
            AlertDialog alert = builder.Create();
            alert.SetTitle(activity.Resources.GetString(Resource.String.GeneralRegistrationTitle));
            alert.SetMessage(activity.Resources.GetString(Resource.String.GeneralRegistrationContentRegister));
            alert.SetCancelable(false);
            alert.SetButton(activity.Resources.GetString(Resource.String.GeneralRegistrationButton), (c, ev) =>
            {
                ValidationAndroid.FinishRegistration(activity);
            });
            alert.Show();
        }
    }
}
