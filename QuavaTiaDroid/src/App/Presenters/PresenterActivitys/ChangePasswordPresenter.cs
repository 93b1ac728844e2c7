/*
 * Drives a change-password screen: it checks the old, new and confirm fields, styles the submit
 * button and runs the submit flow. TextChangeEditText and EditTextMessageValidation recompute the
 * button, error and checklist state from the current text on each call.
 * ClickBtnChangePasswordFinish first logs in with the stored account's email and the old password.
 * Only if that succeeds does CallServiceChangePass send the new password, and UpdateSessionToken
 * then logs in again with it to refresh the token, store credentials and show the success popup.
 * The methods share DataManager.LoginData, the first Realm AccountInfo record and the loading
 * dialog, which is opened in one method and closed in another.
 */
using Android.App;
using Android.Content;
using Android.Widget;
using AndroidX.Core.Content;
using Common_Android.CrossSectionalComponents.CrossComponents;
using Common.functions;
using Data.models.Request.User.Create;
using Data.models.Request.User.Retrieve;
using Data.models.Request.User.Update;
using Data.models.Response.User.Create;
using Data.models.Response.User.Retrieve;
using Data.models.Session;
using Data.services.Result;
using Bussiness.Base;
using Bussiness.Facade;
using QuavaTia.Droid.App.Dialogs;
using QuavaTia.Droid.App.SSLExceptionManager;
using QuavaTia.Droid.App.Utils;
using Google.Android.Material.TextField;
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Common_Android.CrossSectionalComponents.CrossViewControllers;

namespace QuavaTia.Droid.App.Presenters.PresenterActivitys
{
    public class ChangePasswordPresenter
    {
        /// <summary>
        /// Created on first read of Intance and then reused. The class has no instance fields, so
        /// every caller shares one instance with no per-screen state.
        /// </summary>
        private static ChangePasswordPresenter instance;
        public static ChangePasswordPresenter Intance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ChangePasswordPresenter();
                }
                return instance;
            }
        }


        /// <summary>
        /// Enables the submit button only when the old password is non-empty and the new password
        /// passes every rule. The rules are a trimmed length of at least 8, an uppercase letter, a
        /// lowercase letter, a number, a symbol, and a confirm field exactly equal to the new one.
        /// The length check trims, but the character checks and the comparison use the raw text.
        /// For example, "Ab1!    " has a trimmed length of 4, so the button stays disabled.
        /// </summary>
        public void TextChangeEditText(Activity activity, EditText txtChangePasswordAncient, EditText txtChangePasswordNew, EditText txtChangePasswordConfirm, Button btnChangePassword, TextInputLayout tilChangePasswordConfirm)
        {
            bool ValidUpperCase = TransverseUtilitiesAndroid.ValidUpperCase(txtChangePasswordNew.Text);
            bool ValidLowerCase = TransverseUtilitiesAndroid.ValidLowerCase(txtChangePasswordNew.Text);
            bool ValidNumber = TransverseUtilitiesAndroid.ValidNumberPass(txtChangePasswordNew.Text);
            bool ValidSymbol = TransverseUtilitiesAndroid.ValidSpecialChar(txtChangePasswordNew.Text);
            bool ValidCountLength = txtChangePasswordNew.Text.Trim().Length >= 8;
            bool ValidAllSameCharacters = txtChangePasswordConfirm.Text.Equals(txtChangePasswordNew.Text);

            // An empty confirm field clears the mismatch error here. ValidAllSameCharacters stays
            // false in that case unless the new field is also empty, so the button is still
            // disabled.
            if (!ValidAllSameCharacters && txtChangePasswordConfirm.Text.Length != 0)
            {
                tilChangePasswordConfirm.Error = "\nDebes ingresar la misma contraseña.";
                tilChangePasswordConfirm.ErrorEnabled = true;
                tilChangePasswordConfirm.SetErrorTextColor(ContextCompat.GetColorStateList(activity.ApplicationContext, Resource.Color.evvanixRed));
            }
            else
            {
                tilChangePasswordConfirm.Error = "";
                tilChangePasswordConfirm.ErrorEnabled = false;
                tilChangePasswordConfirm.SetErrorTextColor(ContextCompat.GetColorStateList(activity.ApplicationContext, Resource.Color.grey));
            }

            // The non-short-circuit & evaluates every operand, but each one is already a computed
            // bool, so the result is the same as with &&.
            if (
                !string.IsNullOrEmpty(txtChangePasswordAncient.Text) &
                ValidCountLength &
                ValidAllSameCharacters &
                ValidUpperCase &
                ValidLowerCase &
                ValidNumber &
                ValidSymbol)
            {
                btnChangePassword.Background = activity.Resources.GetDrawable(Resource.Drawable.bg_button_login_d);
                btnChangePassword.SetTextColor(activity.Resources.GetColor(Resource.Color.black));
                btnChangePassword.Enabled = true;
            }
            else
            {
                btnChangePassword.Background = activity.Resources.GetDrawable(Resource.Drawable.bg_button_disabled);
                btnChangePassword.SetTextColor(activity.Resources.GetColor(Resource.Color.white));
                btnChangePassword.Enabled = false;
            }
        }

        /// <summary>
        /// Turns all five checklist rows grey with the X icon first, then re-evaluates each row.
        /// Every row therefore ends in the state that matches the current text, whatever the
        /// previous call left.
        /// </summary>
        public void EditTextMessageValidation(Activity activity, EditText txtChangePasswordAncient, TextInputLayout tilChangePasswordAncient, EditText txtChangePasswordNew, TextInputLayout tilChangePasswordNew, EditText txtChangePasswordConfirm, TextInputLayout tilChangePasswordConfirm, TextView txtChangeCharacters, TextView txtChangeCharacters2, TextView txtChangeCharacters3, TextView txtChangeCharacters4, TextView txtChangeCharacters5, ImageView imgChangePasswordCharacters, ImageView imgChangePasswordCharacters2, ImageView imgChangePasswordCharacters3, ImageView imgChangePasswordCharacters4, ImageView imgChangePasswordCharacters5)
        {
            txtChangeCharacters.SetTextColor(activity.Resources.GetColor(Resource.Color.grey));
            imgChangePasswordCharacters.SetImageResource(Resource.Drawable.ic_X_State);
            txtChangeCharacters2.SetTextColor(activity.Resources.GetColor(Resource.Color.grey));
            imgChangePasswordCharacters2.SetImageResource(Resource.Drawable.ic_X_State);
            txtChangeCharacters3.SetTextColor(activity.Resources.GetColor(Resource.Color.grey));
            imgChangePasswordCharacters3.SetImageResource(Resource.Drawable.ic_X_State);
            txtChangeCharacters4.SetTextColor(activity.Resources.GetColor(Resource.Color.grey));
            imgChangePasswordCharacters4.SetImageResource(Resource.Drawable.ic_X_State);
            txtChangeCharacters5.SetTextColor(activity.Resources.GetColor(Resource.Color.grey));
            imgChangePasswordCharacters5.SetImageResource(Resource.Drawable.ic_X_State);

            bool ValidUpperCase = TransverseUtilitiesAndroid.ValidUpperCase(txtChangePasswordNew.Text);
            bool ValidLowerCase = TransverseUtilitiesAndroid.ValidLowerCase(txtChangePasswordNew.Text);
            bool ValidNumber = TransverseUtilitiesAndroid.ValidNumberPass(txtChangePasswordNew.Text);
            bool ValidSymbol = TransverseUtilitiesAndroid.ValidSpecialChar(txtChangePasswordNew.Text);

            // An empty old password shows a red error. Any text at all clears it.
            if (!string.IsNullOrEmpty(txtChangePasswordAncient.Text))
            {
                tilChangePasswordAncient.Error = "";
                tilChangePasswordAncient.ErrorEnabled = false;
                tilChangePasswordAncient.SetErrorTextColor(ContextCompat.GetColorStateList(activity.ApplicationContext, Resource.Color.grey));
            }
            else
            {
                tilChangePasswordAncient.Error = "La contraseña no puede estar vacía";
                tilChangePasswordAncient.ErrorEnabled = true;
                tilChangePasswordAncient.SetErrorTextColor(ContextCompat.GetColorStateList(activity.ApplicationContext, Resource.Color.evvanixRed));
            }

            // The rule branch runs when the trimmed new password has at least 8 characters or is
            // empty. Only the first failing rule shows, in the order uppercase, lowercase, number,
            // symbol. For example, "abcdefgh" shows only the uppercase message, while "Abcdefgh"
            // shows only the number message.
            if (txtChangePasswordNew.Text.Trim().Length >= 8 || txtChangePasswordNew.Text.Trim().Length == 0)
            {
                tilChangePasswordNew.Error = "";
                tilChangePasswordNew.ErrorEnabled = false;
                tilChangePasswordNew.SetErrorTextColor(ContextCompat.GetColorStateList(activity.ApplicationContext, Resource.Color.grey));
                if (ValidUpperCase == false)
                {
                    tilChangePasswordNew.Error = "Tu contraseña debe tener al menos una mayúscula.";
                    tilChangePasswordNew.ErrorEnabled = true;
                    tilChangePasswordNew.SetErrorTextColor(ContextCompat.GetColorStateList(activity.ApplicationContext, Resource.Color.evvanixRed));
                }
                else if (ValidLowerCase == false)
                {
                    tilChangePasswordNew.Error = "Tu contraseña debe tener al menos una minúscula.";
                    tilChangePasswordNew.ErrorEnabled = true;
                    tilChangePasswordNew.SetErrorTextColor(ContextCompat.GetColorStateList(activity.ApplicationContext, Resource.Color.evvanixRed));
                }
                else if (ValidNumber == false)
                {
                    tilChangePasswordNew.Error = "Tu contraseña debe tener al menos un número.";
                    tilChangePasswordNew.ErrorEnabled = true;
                    tilChangePasswordNew.SetErrorTextColor(ContextCompat.GetColorStateList(activity.ApplicationContext, Resource.Color.evvanixRed));
                }
                else if (ValidSymbol == false)
                {
                    tilChangePasswordNew.Error = "Tu contraseña debe tener al menos un símbolo.";
                    tilChangePasswordNew.ErrorEnabled = true;
                    tilChangePasswordNew.SetErrorTextColor(ContextCompat.GetColorStateList(activity.ApplicationContext, Resource.Color.evvanixRed));
                }
                else
                {
                    tilChangePasswordNew.Error = "";
                    tilChangePasswordNew.ErrorEnabled = false;
                    tilChangePasswordNew.SetErrorTextColor(ContextCompat.GetColorStateList(activity.ApplicationContext, Resource.Color.grey));
                }
                // An empty new field clears any error the character checks just set. An untouched
                // field therefore shows no error.
                if (txtChangePasswordNew.Text.Trim().Length == 0)
                {
                    tilChangePasswordNew.Error = "";
                    tilChangePasswordNew.ErrorEnabled = false;
                    tilChangePasswordNew.SetErrorTextColor(ContextCompat.GetColorStateList(activity.ApplicationContext, Resource.Color.grey));
                }
            }
            else
            {
                // A trimmed length from 1 to 7 shows only the minimum-length message, even when
                // character rules also fail.
                tilChangePasswordNew.Error = "\nTu contraseña debe tener mínimo 8 caracteres.";
                tilChangePasswordNew.ErrorEnabled = true;
                tilChangePasswordNew.SetErrorTextColor(ContextCompat.GetColorStateList(activity.ApplicationContext, Resource.Color.evvanixRed));
            }

            // Because of Trim, a confirm field holding only spaces counts as empty here and shows
            // no error. Otherwise any exact mismatch with the new password shows the red message.
            if (txtChangePasswordConfirm.Text.Equals(txtChangePasswordNew.Text) || txtChangePasswordConfirm.Text.Trim().Length == 0)
            {
                tilChangePasswordConfirm.Error = "";
                tilChangePasswordConfirm.ErrorEnabled = false;
                tilChangePasswordConfirm.SetErrorTextColor(ContextCompat.GetColorStateList(activity.ApplicationContext, Resource.Color.grey));
            }
            else
            {
                tilChangePasswordConfirm.Error = "\nDebes ingresar la misma contraseña.";
                tilChangePasswordConfirm.ErrorEnabled = true;
                tilChangePasswordConfirm.SetErrorTextColor(ContextCompat.GetColorStateList(activity.ApplicationContext, Resource.Color.evvanixRed));
            }

            // Row one turns green only when the new password's trimmed length is at least 8 and
            // the old-password field's trimmed length is at most 30. For example, new "Abcdef1!"
            // (8 characters) with a 12-character old password passes.
            if (txtChangePasswordNew.Text.Trim().Length >= 8 && txtChangePasswordAncient.Text.Trim().Length <= 30)
            {
                txtChangeCharacters.SetTextColor(activity.Resources.GetColor(Resource.Color.evvanixGreen));
                imgChangePasswordCharacters.SetImageResource(Resource.Drawable.ic_State);
            }
            else
            {
                txtChangeCharacters.SetTextColor(activity.Resources.GetColor(Resource.Color.grey));
                imgChangePasswordCharacters.SetImageResource(Resource.Drawable.ic_X_State);
            }

            // Rows two to five each mirror one character check on its own. Several rows can be
            // green at once, unlike the single error message above.
            if (ValidUpperCase == false)
            {
                txtChangeCharacters2.SetTextColor(activity.Resources.GetColor(Resource.Color.grey));
                imgChangePasswordCharacters2.SetImageResource(Resource.Drawable.ic_X_State);
            }
            else
            {
                txtChangeCharacters2.SetTextColor(activity.Resources.GetColor(Resource.Color.evvanixGreen));
                imgChangePasswordCharacters2.SetImageResource(Resource.Drawable.ic_State);
            }
            
            if (ValidLowerCase == false)
            {
                txtChangeCharacters3.SetTextColor(activity.Resources.GetColor(Resource.Color.grey));
                imgChangePasswordCharacters3.SetImageResource(Resource.Drawable.ic_X_State);
            }
            else
            {
                txtChangeCharacters3.SetTextColor(activity.Resources.GetColor(Resource.Color.evvanixGreen));
                imgChangePasswordCharacters3.SetImageResource(Resource.Drawable.ic_State);
            }
            
            if (ValidNumber == false)
            {
                txtChangeCharacters4.SetTextColor(activity.Resources.GetColor(Resource.Color.grey));
                imgChangePasswordCharacters4.SetImageResource(Resource.Drawable.ic_X_State);
            }
            else
            {
                txtChangeCharacters4.SetTextColor(activity.Resources.GetColor(Resource.Color.evvanixGreen));
                imgChangePasswordCharacters4.SetImageResource(Resource.Drawable.ic_State);
            }

            if (ValidSymbol == false)
            {
                txtChangeCharacters5.SetTextColor(activity.Resources.GetColor(Resource.Color.grey));
                imgChangePasswordCharacters5.SetImageResource(Resource.Drawable.ic_X_State);
            }
            else
            {
                txtChangeCharacters5.SetTextColor(activity.Resources.GetColor(Resource.Color.evvanixGreen));
                imgChangePasswordCharacters5.SetImageResource(Resource.Drawable.ic_State);
            }
        }

        /// <summary>
        /// Checks the old password by logging in with it. The username is the email of the first
        /// AccountInfo record in Realm. DataManager.LoginData is overwritten with this old-password
        /// body before the call.
        /// </summary>
        public async Task ClickBtnChangePasswordFinish(Activity activity, Button btnChangePassword, EditText txtChangePasswordAncient, EditText txtChangePasswordNew, TextInputLayout tilChangePasswordAncient)
        {
            AccountInfo accountInfo = DataManager.RealmInstance.All<AccountInfo>().FirstOrDefault();

            LoginBody loginBody = LoginBody(accountInfo.email, txtChangePasswordAncient.Text);
            DataManager.LoginData = loginBody;

            ServiceResponse responseLogin = await BusinessBase<UserBusinessFacade>.Instance.LoginUser(loginBody, "CO");

            // When RetrieveResponse returns true for the login response, the loading dialog is
            // closed and the flow stops. The change request is never sent.
            if (await SSLExceptionManagerCore.RetrieveResponse(responseLogin, false))
            {
                LoadingDialog.CloseDialogoLoading();
                return;
            }

            // Any unsuccessful login shows the "check your password" error on the old field.
            // Status codes are not distinguished here.
            if (responseLogin.Success == true)
            {
                await CallServiceChangePass(activity, btnChangePassword, txtChangePasswordNew);
            }
            else
            {
                tilChangePasswordAncient.Error = "Revisa tu contraseña, no está correcta";
                tilChangePasswordAncient.ErrorEnabled = true;
                tilChangePasswordAncient.SetErrorTextColor(ContextCompat.GetColorStateList(activity.ApplicationContext, Resource.Color.evvanixRed));
            }
        }

        /// <summary>
        /// Builds a password-grant login body with scope "openid". The username goes through
        /// AddPrefixToPhoneCO, so the stored email is not sent unchanged. Both logins in this class
        /// build their body here.
        /// </summary>
        private static LoginBody LoginBody(string username, string password)
        {
            LoginBody loginBody = new LoginBody
            {
                grant_type = "password",
                username = TransverseUtilitiesAndroid.AddPrefixToPhoneCO(username),
                password = password,
                scope = "openid"
            };

            return loginBody;
        }

        /// <summary>
        /// Disables the button and shows the loading dialog before the network call, then reads
        /// AccountInfo again. It sends the change request keyed by evvanixId.
        /// </summary>
        private async Task CallServiceChangePass(Activity activity, Button btnChangePassword, EditText txtChangePasswordNew)
        {
            #region Call Update to Endpoint - ChangePassword
            btnChangePassword.Enabled = false;
            LoadingDialog.ViewDialogoLoading(activity);
            ChangePassRequest changePassRequest = ChangePasswordRequest(txtChangePasswordNew.Text);

            AccountInfo accountInfo = DataManager.RealmInstance.All<AccountInfo>().FirstOrDefault();

            if (accountInfo != null)
            {
                ServiceResponse responseUpdatePass = await BusinessBase<UserBusinessFacade>.Instance.ChangePass(changePassRequest, accountInfo.evvanixId);

                // When RetrieveResponse returns true, this returns before the button is re-enabled
                // at the end of the method.
                if (await SSLExceptionManagerCore.RetrieveResponse(responseUpdatePass, false))
                {
                    LoadingDialog.CloseDialogoLoading();
                    return;
                }

                if (responseUpdatePass.Success == true)
                {
                    // Converts the untyped ResponseBody into a VerifyOTPResponse by a JSON round
                    // trip. Its own success flag is checked separately from the transport-level
                    // Success.
                    string response = JsonConvert.SerializeObject(responseUpdatePass.ResponseBody);
                    VerifyOTPResponse verifyOTPResponse = JsonConvert.DeserializeObject<VerifyOTPResponse>(response);

                    if (verifyOTPResponse.success)
                    {
                        // The order matters. UpdateSessionToken logs in with the new password,
                        // which refreshes the token and shows the popup. Then the username already
                        // held by LoginUtils is stored again with the new password.
                        await UpdateSessionToken(activity, accountInfo.email, txtChangePasswordNew.Text);
                        (string oldUsername, _) = await LoginUtils.GetUserCredentials();
                        await LoginUtils.StoreUserCredentials(oldUsername, txtChangePasswordNew.Text);
                    }
                    else
                    {
                        ValidationAndroid.ShowErrorMessage(responseUpdatePass, activity);
                    }
                }
                else
                {
                    LoadingDialog.CloseDialogoLoading();
                    // Closes the loading dialog and maps the status code to a message. -999 gives
                    // the system-error message, -1 the no-connection message, and any other code
                    // the invalid-data message.
                    switch (responseUpdatePass.StatusCode)
                    {
                        case -999:
                            MessageActionDismissDialog.ViewDialog(activity, CommonsConstantsCO.MESSAGE_DIALOG_SYSTEMERROR);
                            break;
                        case -1:
                            MessageActionDismissDialog.ViewDialog(activity, CommonsConstantsCO.MESSAGE_DIALOG_WITHOUTCONNECTION);
                            break;
                        default:
                            MessageActionDismissDialog.ViewDialog(activity, CommonsConstantsCO.MESSAGE_DIALOG_INVALIDDATA);
                            break;
                    }
                }
            }
            else
            {
                LoadingDialog.CloseDialogoLoading();
                MessageActionDismissDialog.ViewDialog(activity, CommonsConstantsCO.MESSAGE_DIALOG_SYSTEMERROR);
            }

            // Re-enables the button after the success, failure and missing-account paths.
            btnChangePassword.Enabled = true;
            #endregion
        }
        /// <summary>
        /// Logs in again with the new password so the session gets a fresh refresh token. This
        /// overwrites DataManager.LoginData a second time. Only on success are credentials stored
        /// in SecureStorage, the loading dialog closed and the success popup shown.
        /// </summary>
        private async Task UpdateSessionToken(Activity activity, string username, string password)
        {
            #region POST Update Session Token
            UserSession userSession = DataManager.RealmInstance.All<UserSession>().FirstOrDefault();

            LoginBody loginBody = LoginBody(username, password);
            DataManager.LoginData = loginBody;

            ServiceResponse responseLogin = await BusinessBase<UserBusinessFacade>.Instance.LoginUser(loginBody, "CO");

            if (await SSLExceptionManagerCore.RetrieveResponse(responseLogin, false))
            {
                LoadingDialog.CloseDialogoLoading();
                return;
            }

            if (responseLogin.Success == true)
            {
                string response = JsonConvert.SerializeObject(responseLogin.ResponseBody);
                // The login body is read through a JSON round trip as DataSession. Only its
                // refresh_token is used, passed to ValidationUtility.UpdateRefreshToken.
                DataSession dataSessionStore = JsonConvert.DeserializeObject<DataSession>(response);
                ValidationUtility.UpdateRefreshToken(dataSessionStore.refresh_token);

                await StoreCredentials(username, password);
                LoadingDialog.CloseDialogoLoading();
                PopupChangePasswordSuccess(activity);
            }
            else
            {
                ValidationAndroid.ShowErrorMessage(responseLogin, activity);
            }
            #endregion
        }
        /// <summary>
        /// The request carries the new password plus fixed metadata: language "es_ES" and
        /// processChannel "EVVANIX_APP_COL". Neither value depends on the user or account.
        /// </summary>
        private static ChangePassRequest ChangePasswordRequest(string newPassword)
        {
            ChangePassRequest changePassRequest = new ChangePassRequest
            {
                newPassword = newPassword,
                metadata = new Metadata
                {
                    language = "es_ES",
                    processChannel = "EVVANIX_APP_COL"
                }
            };
            return changePassRequest;
        }
        /// <summary>
        /// Writes under the keys "currentUsername" and "currentPassword" in Xamarin.Essentials
        /// SecureStorage, replacing any earlier values. This runs alongside
        /// LoginUtils.StoreUserCredentials, which CallServiceChangePass calls afterwards.
        /// </summary>
        private async Task StoreCredentials(string username, string password)
        {
            await SecureStorage.SetAsync("currentUsername", username);
            await SecureStorage.SetAsync("currentPassword", password);
        }

        /// <summary>
        /// Shows a single-button alert built from string resources. Its Continue button calls
        /// Finish, which closes the change-password activity.
        /// </summary>
        private static void PopupChangePasswordSuccess(Activity activity)
        {
            AlertDialog.Builder dialog = new AlertDialog.Builder(activity);
            AlertDialog alert = dialog.Create();

            alert.SetTitle(activity.Resources.GetString(Resource.String.change_password_success));
            alert.SetMessage(activity.Resources.GetString(Resource.String.btn_change_password_success));
            alert.SetButton(activity.Resources.GetString(Resource.String.continue_btn), (c, ev) =>
            {
                activity.Finish();
            });
            alert.Show();
        }
    }
}
