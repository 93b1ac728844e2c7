/*
 * Runs the step of password recovery where the user types the code and the new password. While the
 * user types, TextChangeEditText decides whether Finish is enabled, and EditTextMessageValidation
 * repaints the field errors and the rule checklist. Both rebuild everything from the current field
 * texts each time, so they apply the same five password rules and the same six-character code
 * check. Finish sends a ResetPasswordRequest made from the fields plus the contact and
 * verification id kept in DataManager. The reply either opens a success dialog that returns to
 * login or shows an error. The shared instance keeps no per-screen state, which is why every call
 * passes its views.
 */
using Android.App;
using Android.Content;
using Android.Widget;
using AndroidX.Core.Content;
using Bussiness.Base;
using Bussiness.Facade;
using Common.functions;
using Common_Android.CrossSectionalComponents.CrossComponents;
using Data.models.Request.User.Create;
using Data.models.Request.User.Update;
using Data.models.Response.User.Create;
using Data.services.Result;
using QuavaTia.Droid.App.Dialogs;
using QuavaTia.Droid.App.Login;
using QuavaTia.Droid.App.SSLExceptionManager;
using QuavaTia.Droid.App.Utils;
using Google.Android.Material.TextField;
using Newtonsoft.Json;
using Plugin.Connectivity;

namespace QuavaTia.Droid.App.PasswordRecovery
{
    /// <summary>
    /// Presenter of the screen where the code sent by ValidationAndroid.NavegationRecoverPassword
    /// and the new password are typed. The contact and the code id come from DataManager.resetID
    /// and DataManager.VerificationID; views arrive as parameters on every call.
    /// </summary>
    public class PasswordRecoveryPresenter
    {
        /// <summary>
        /// Both the Finish check and the code error message compare the trimmed code against this
        /// length, and the trimmed code is what gets sent.
        /// </summary>
        private const int CODE_LENGTH = 6;

        /// <summary>
        /// Created on the first read of Intance and shared afterwards. It has no fields besides
        /// itself, so reusing it across screens carries nothing over.
        /// </summary>
        private static PasswordRecoveryPresenter instance;
        public static PasswordRecoveryPresenter Intance
        {
            get
            {
                if (instance == null)
                {
                    instance = new PasswordRecoveryPresenter();
                }
                return instance;
            }
        }

        /// <summary>
        /// Names the contact the code was sent to, when one is known.
        /// </summary>
        public void SetTextActivity(TextView lblRecoverPasswordEmail)
        {
            // An empty contact leaves the label with its layout text. A key of PHONE picks the SMS
            // wording, and any other key picks the e-mail wording.
            if (!string.IsNullOrEmpty(DataManager.resetID.Value))
            {
                lblRecoverPasswordEmail.Text = DataManager.resetID.Key == "PHONE"
                    ? "Ingresa el código de verificación que te enviamos por SMS al celular " + DataManager.resetID.Value + " y crea tu nueva contraseña."
                    : "Ingresa el código de verificación que te enviamos al correo " + DataManager.resetID.Value + " y crea tu nueva contraseña.";
            }
        }

        /// <summary>
        /// Finish is enabled only with a six-character code and a new password that meets every
        /// rule and equals its confirmation.
        /// </summary>
        public void TextChangeEditText(Activity activity, EditText txtRecoverPasswordCode, EditText txtRecoverPasswordNewPassword, EditText txtRecoverPasswordConfirmNewPassword, Button btnRecoverPasswordFinish, TextInputLayout tilRecoverConfirmNewPassword)
        {
            string newPassword = txtRecoverPasswordNewPassword.Text;
            // This is an exact, case-sensitive comparison of the untrimmed texts, so "Abc1!" and
            // "abc1!" do not match. An empty confirmation matches an empty password, but the
            // length rule then still keeps Finish disabled.
            bool validSameCharacters = txtRecoverPasswordConfirmNewPassword.Text.Equals(newPassword);

            // An empty confirmation shows no error yet, but still keeps the button disabled.
            if (!validSameCharacters && txtRecoverPasswordConfirmNewPassword.Text.Length != 0)
            {
                tilRecoverConfirmNewPassword.Error = "Debes ingresar la misma contraseña.";
                tilRecoverConfirmNewPassword.ErrorEnabled = true;
                tilRecoverConfirmNewPassword.SetErrorTextColor(ContextCompat.GetColorStateList(activity.ApplicationContext, Resource.Color.errorColor));
            }
            else
            {
                tilRecoverConfirmNewPassword.Error = "";
                tilRecoverConfirmNewPassword.ErrorEnabled = false;
                tilRecoverConfirmNewPassword.SetErrorTextColor(ContextCompat.GetColorStateList(activity.ApplicationContext, Resource.Color.colorPrimary));
            }

            // Length counts the trimmed password, but the other rules and the match use it as
            // typed. For example, "Abc1!" followed by three spaces trims to 5 characters, fails
            // the length rule and keeps Finish disabled.
            if (txtRecoverPasswordCode.Text.Trim().Length == CODE_LENGTH &&
                newPassword.Trim().Length >= 8 &&
                TransverseUtilitiesAndroid.ValidUpperCase(newPassword) &&
                TransverseUtilitiesAndroid.ValidLowerCase(newPassword) &&
                TransverseUtilitiesAndroid.ValidNumberPass(newPassword) &&
                TransverseUtilitiesAndroid.ValidSpecialChar(newPassword) &&
                validSameCharacters)
            {
                btnRecoverPasswordFinish.Background = activity.Resources.GetDrawable(Resource.Drawable.bg_rounded_button_enabled);
                btnRecoverPasswordFinish.SetTextColor(activity.Resources.GetColor(Resource.Color.colorWhite));
                btnRecoverPasswordFinish.Enabled = true;
            }
            else
            {
                btnRecoverPasswordFinish.Background = activity.Resources.GetDrawable(Resource.Drawable.bg_rounded_button_disabled);
                btnRecoverPasswordFinish.SetTextColor(activity.Resources.GetColor(Resource.Color.colorLabel));
                btnRecoverPasswordFinish.Enabled = false;
            }
        }

        /// <summary>
        /// Repaints the field errors and the five password rule indicators. Empty fields show no
        /// error, so the form is not marked before the user types.
        /// </summary>
        public void EditTextMessageValidation(Activity activity, EditText txtRecoverPasswordCode, TextInputLayout tilRecoverCode, EditText txtRecoverPasswordNewPassword, TextInputLayout tilRecoverNewPassword, EditText txtRecoverPasswordConfirmNewPassword, TextInputLayout tilRecoverConfirmNewPassword, TextView txtRecoverPasswordCharacters, TextView txtRecoverPasswordCharacters2, TextView txtRecoverPasswordCharacters3, TextView txtRecoverPasswordCharacters4, TextView txtRecoverPasswordCharacters5, ImageView imgRecoverPasswordCharacters, ImageView imgRecoverPasswordCharacters2, ImageView imgRecoverPasswordCharacters3, ImageView imgRecoverPasswordCharacters4, ImageView imgRecoverPasswordCharacters5)
        {
            string code = txtRecoverPasswordCode.Text.Trim();
            string newPassword = txtRecoverPasswordNewPassword.Text;

            // An empty code clears the error, so the field is not marked before typing. For
            // example, "12345 " trims to 5 characters and gets the message.
            if (code.Length == CODE_LENGTH || code.Length == 0)
            {
                SetError(activity, tilRecoverCode, null);
            }
            else
            {
                SetError(activity, tilRecoverCode, "Revisa el código, debe tener 6 caracteres.");
            }

            bool validLength = newPassword.Trim().Length >= 8;
            bool validUpperCase = TransverseUtilitiesAndroid.ValidUpperCase(newPassword);
            bool validLowerCase = TransverseUtilitiesAndroid.ValidLowerCase(newPassword);
            bool validNumber = TransverseUtilitiesAndroid.ValidNumberPass(newPassword);
            bool validSymbol = TransverseUtilitiesAndroid.ValidSpecialChar(newPassword);

            // Only the first failing rule is written under the field; the checklist shows all.
            if (newPassword.Trim().Length == 0)
            {
                SetError(activity, tilRecoverNewPassword, null);
            }
            else if (!validLength)
            {
                SetError(activity, tilRecoverNewPassword, "Tu contraseña debe tener mínimo 8 caracteres.");
            }
            else if (!validUpperCase)
            {
                SetError(activity, tilRecoverNewPassword, "Tu contraseña debe tener al menos una mayúscula.");
            }
            else if (!validLowerCase)
            {
                SetError(activity, tilRecoverNewPassword, "Tu contraseña debe tener al menos una minúscula.");
            }
            else if (!validNumber)
            {
                SetError(activity, tilRecoverNewPassword, "Tu contraseña debe tener al menos un número.");
            }
            else if (!validSymbol)
            {
                SetError(activity, tilRecoverNewPassword, "Tu contraseña debe tener al menos un símbolo.");
            }
            else
            {
                SetError(activity, tilRecoverNewPassword, null);
            }

            // A confirmation of only spaces counts as empty here, so it shows no mismatch error.
            if (txtRecoverPasswordConfirmNewPassword.Text.Equals(newPassword) || txtRecoverPasswordConfirmNewPassword.Text.Trim().Length == 0)
            {
                SetError(activity, tilRecoverConfirmNewPassword, null);
            }
            else
            {
                SetError(activity, tilRecoverConfirmNewPassword, "Debes ingresar la misma contraseña.");
            }

            // Every rule row is repainted on each call from the values computed above,
            // independently of which error message was chosen.
            SetRule(activity, validLength, txtRecoverPasswordCharacters, imgRecoverPasswordCharacters);
            SetRule(activity, validUpperCase, txtRecoverPasswordCharacters2, imgRecoverPasswordCharacters2);
            SetRule(activity, validLowerCase, txtRecoverPasswordCharacters3, imgRecoverPasswordCharacters3);
            SetRule(activity, validNumber, txtRecoverPasswordCharacters4, imgRecoverPasswordCharacters4);
            SetRule(activity, validSymbol, txtRecoverPasswordCharacters5, imgRecoverPasswordCharacters5);
        }

        /// <summary>
        /// Sends the code and the new password. On success the user is told and taken back to the
        /// login screen; a wrong or expired code, or any other failure, shows its message and the
        /// screen stays open.
        /// </summary>
        public async void ClickBtnRecoverPasswordFinish(Activity activity, Button btnRecoverPasswordFinish, EditText txtRecoverPasswordCode, EditText txtRecoverPasswordNewPassword, EditText txtRecoverPasswordConfirmNewPassword, TextInputLayout tilRecoverCode)
        {
            // Without a connection the method stops before the button is disabled or the loading
            // dialog opens, so the screen stays as it was.
            if (!CrossConnectivity.Current.IsConnected)
            {
                ValidationAndroid.ShowErrorMessage(CommonsConstantsCO.MESSAGE_DIALOG_WITHOUTCONNECTION, activity);
                return;
            }

            // Disabled until a reply arrives, so a second tap cannot send another request while
            // this one runs.
            btnRecoverPasswordFinish.Enabled = false;
            LoadingDialog.ViewDialogoLoading(activity);

            ResetPasswordRequest request = new ResetPasswordRequest
            {
                username = DataManager.resetID.Value,
                usernameType = DataManager.resetID.Key,
                newPassword = txtRecoverPasswordNewPassword.Text,
                verificationId = DataManager.VerificationID,
                code = txtRecoverPasswordCode.Text.Trim(),
                metadata = new Metadata
                {
                    language = "es_ES",
                    processChannel = "EVVANIX_APP_COL"
                }
            };

            ServiceResponse response = await BusinessBase<UserBusinessFacade>.Instance.ResetPassword(request);

            // When this returns true, the method only closes the loading dialog and stops. Finish
            // then stays disabled and no message from this method is shown.
            if (await SSLExceptionManagerCore.RetrieveResponse(response))
            {
                LoadingDialog.CloseDialogoLoading();
                return;
            }

            LoadingDialog.CloseDialogoLoading();
            // Re-enabled for every outcome past this point, so the user can correct the code or
            // password and try again.
            btnRecoverPasswordFinish.Enabled = true;

            bool success = false;
            if (response.Success)
            {
                // The body is turned into JSON and read back as a VerifyOTPResponse. A missing
                // body, or one whose success flag is false, counts as a failure even when
                // response.Success is true.
                string json = JsonConvert.SerializeObject(response.ResponseBody);
                VerifyOTPResponse body = JsonConvert.DeserializeObject<VerifyOTPResponse>(json);
                success = body != null && body.success;
            }

            if (success)
            {
                PopupRecoverPasswordSuccess(activity);
            }
            else if (response.StatusCode == 20001 || response.StatusCode == 20002)
            {
                // For these two status codes the response's message is also written under the code
                // field, besides the usual error popup.
                SetError(activity, tilRecoverCode, ValidationAndroid.GetResponseErrorMessage(response));
                ValidationAndroid.ShowErrorMessage(response, activity);
            }
            else
            {
                ValidationAndroid.ShowErrorMessage(response, activity);
            }
        }

        private static void PopupRecoverPasswordSuccess(Activity activity)
        {
            AlertDialog.Builder builder = new AlertDialog.Builder(activity);
            AlertDialog alert = builder.Create();
            alert.SetTitle(activity.Resources.GetString(Resource.String.password_recovery_success_title));
            alert.SetMessage(activity.Resources.GetString(Resource.String.password_recovery_success_message));
            // Not cancelable, so the user can leave only through the continue button, which opens
            // login.
            alert.SetCancelable(false);
            alert.SetButton(activity.Resources.GetString(Resource.String.continuar), (c, ev) =>
            {
                // Back to a fresh login screen; the recovery screens are dropped from the stack.
                Intent intent = new Intent(activity, typeof(LoginActivity));
                intent.AddFlags(ActivityFlags.ClearTop | ActivityFlags.NewTask);
                activity.StartActivity(intent);
                // Closes the current recovery screen as well, so back from login does not return
                // to it.
                activity.Finish();
            });
            alert.Show();
        }

        /// <summary>
        /// A null or empty message clears and hides the error and resets its colour to primary. Any
        /// other text is shown in the error colour.
        /// </summary>
        private static void SetError(Activity activity, TextInputLayout textInputLayout, string message)
        {
            if (string.IsNullOrEmpty(message))
            {
                textInputLayout.Error = "";
                textInputLayout.ErrorEnabled = false;
                textInputLayout.SetErrorTextColor(ContextCompat.GetColorStateList(activity.ApplicationContext, Resource.Color.colorPrimary));
            }
            else
            {
                textInputLayout.Error = message;
                textInputLayout.ErrorEnabled = true;
                textInputLayout.SetErrorTextColor(ContextCompat.GetColorStateList(activity.ApplicationContext, Resource.Color.errorColor));
            }
        }

        /// <summary>
        /// A met rule gets green text and the ic_State icon. An unmet one gets grey text and the
        /// ic_X_State icon.
        /// </summary>
        private static void SetRule(Activity activity, bool valid, TextView text, ImageView image)
        {
            text.SetTextColor(activity.Resources.GetColor(valid ? Resource.Color.evvanixGreen : Resource.Color.grey));
            image.SetImageResource(valid ? Resource.Drawable.ic_State : Resource.Drawable.ic_X_State);
        }
    }
}
