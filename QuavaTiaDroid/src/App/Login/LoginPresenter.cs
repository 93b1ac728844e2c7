/*
 * Drives the login screen on behalf of an ILoginView. It validates the user and password fields,
 * toggles the enter button and runs the sign-in sequence. A sign-in starts from
 * OnLoginButtonPressed or LoginUsingBiometric, and both post ClickEnterSession to the main thread
 * with the loading indicator shown around it. ClickEnterSession authenticates through LoginUtils.
 * On success it runs three follow-up checks in parallel; otherwise it falls back to a legacy-user
 * lookup. It picks the next screen from those results. After each network step it checks
 * SSLExceptionManagerCore and stops if that process is running, leaving the screen to it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.Graphics;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using Bussiness.Facade;
using Common.Exceptions;
using Common.functions;
using Common_Android.CrossSectionalComponents.CrossComponents;
using Data.models.Response.User.Retrieve;
using Data.services.Result;
using QuavaTia.Droid.App.SSLExceptionManager;
using QuavaTia.Droid.App.Utils;
using QuavaTia.Droid.App.UsernameRecovery;
using Plugin.Connectivity;
using Plugin.CurrentActivity;
using Plugin.Fingerprint;
using Plugin.Fingerprint.Abstractions;
using Xamarin.Essentials;
using Console = System.Console;
using Task = System.Threading.Tasks.Task;

namespace QuavaTia.Droid.App.Login
{
    public class LoginPresenter
    {
        /// <summary>
        /// Receives every button state change, dialog and navigation done here; set once in the
        /// constructor and kept for the presenter's lifetime.
        /// </summary>
        private readonly global::QuavaTia.Droid.App.Login.ILoginView view;

        public LoginPresenter(global::QuavaTia.Droid.App.Login.ILoginView loginView)
        {
            this.view = loginView;
        }

        /// <summary>
        /// valida mensaje de TIL cuando el EditText pierde foco
        /// </summary>
        public void EditTextMessageValidation(Android.App.Activity activity, EditText txtLoginInEmail, Google.Android.Material.TextField.TextInputLayout tilLoginInEmail)
        {
            // Only the user field is checked on focus loss; the enter button's state depends on
            // the password field alone, through TextChangeEditText.
            TxtLoginEmailValidate(activity, txtLoginInEmail.Text, tilLoginInEmail);
        }

        /// <summary>
        /// Eliminar el focus de ambos EditText
        /// </summary>
        public void EditTextsClearFocus(Android.App.Activity activity, EditText txtLoginUser, EditText txtLoginPassword)
        {
            txtLoginUser.ClearFocus();
            txtLoginPassword.ClearFocus();
            // The keyboard is hidden once per field so it closes whichever of the two held the
            // input.
            TransverseUtilitiesAndroid.Intance.HideKeyboard(activity, txtLoginUser);                                    // Oculta teclado
            TransverseUtilitiesAndroid.Intance.HideKeyboard(activity, txtLoginPassword);                                // Oculta teclado
        }

        /// <summary>
        /// Mensaje de error del campo usuario
        /// </summary>
        private void TxtLoginEmailValidate(Android.App.Activity activity, string txtLoginInEmail, Google.Android.Material.TextField.TextInputLayout tilLoginInEmail)
        {
            // Trimming makes a value of only spaces, such as "   ", count as empty, so it shows
            // the error like a blank field.
            if (txtLoginInEmail.Trim().Length > 0)
            {
                // Clearing the message, turning error mode off and resetting the color together
                // remove an error left by an earlier focus loss.
                tilLoginInEmail.Error = "";
                tilLoginInEmail.ErrorEnabled = false;
                tilLoginInEmail.SetErrorTextColor(AndroidX.Core.Content.ContextCompat.GetColorStateList(activity.ApplicationContext, Resource.Color.white));
            }
            else
            {
                tilLoginInEmail.Error = "Revisa tu usuario, parece que no está correcto";
                tilLoginInEmail.ErrorEnabled = true;
                tilLoginInEmail.SetErrorTextColor(AndroidX.Core.Content.ContextCompat.GetColorStateList(activity.ApplicationContext, Resource.Color.pinkLight));
            }
        }

        /// <summary>
        /// Click en el botón de ¡Olvide mi Clave?
        /// </summary>
        public void ClickPasswordRecovery()
        {
            // Disable and re-enable bracket the navigation call inside the same synchronous
            // method, so the button is off only while NavigateToPasswordRecoveryActivity runs.
            view.DisablePasswordRecoveryButton();
            view.NavigateToPasswordRecoveryActivity();
            view.EnablePasswordRecoveryButton();
        }

        /// <summary>
        /// Click en el botón de ¿Olvide mi Usuario?
        /// </summary>
        public void ClickRecoverUsername(Android.App.Activity activity, EditText txtLoginUser, Button btnLoginRecoverUsername)
        {
            // Same bracket as password recovery, but on the button passed in; txtLoginUser is not
            // read.
            btnLoginRecoverUsername.Enabled = false;
            Android.Content.Intent usernameRecoveryIntent = new Android.Content.Intent(activity, typeof(UsernameRecoveryEnterDocumentActivity));
            activity.StartActivity(usernameRecoveryIntent);
            btnLoginRecoverUsername.Enabled = true;
        }

        /// <summary>
        ///     Click en el botón de Ingresar
        /// </summary>
        public async Task ClickEnterSession(string txtLoginUser, string txtLoginPassword)
        {
            try
            {
                // The button stays disabled for the whole attempt; the finally block re-enables it
                // on every exit, including the early returns below.
                view.DisableLoginButton();

                //check if normal login is success

                bool resultLogin = await LoginUtils.CallServiceLogin(txtLoginUser.Trim(), txtLoginPassword);

                // If an SSL exception flow is running after the login call, the loading indicator
                // is hidden and no navigation happens here.
                if (SSLExceptionManagerCore.IsRunningProcess())
                {
                    view.HideLoading();
                    return;
                }

                Log.Info("Login", $"Despues de ClickEnterSession {resultLogin}");

                //verify normal login
                if (resultLogin)
                {
                    //save user credentials if login was success
                    await LoginUtils.StoreUserCredentials(txtLoginUser.Trim(), txtLoginPassword);
                    // Set only after the credentials are stored, so a later LoginUsingBiometric
                    // can read them back through LoginUtils.GetUserCredentials.
                    view.SetHasBiometricAuthInPreferences(true);
                    // Two of the three checks read the account info from the shared DataManager
                    // state.
                    AccountInfoResponse accountInfoResponse = DataManager.AccountInfoResponse;
                    // The three checks start as the list is built and run together; their order
                    // matters because the results are read by index below: 0 consents, 1
                    // Salesforce, 2 merge accounts.
                    List<Task<bool>> tasks = new List<Task<bool>>
                    {
                        LoginUtils.CheckUserConsents(accountInfoResponse),
                        LoginUtils.SalesforceSynchronization(accountInfoResponse),
                        LoginUtils.CheckMergeAccounts()

                    };
                    // WhenAll returns results in list order; if any task throws, the exception
                    // reaches the catch blocks below.
                    bool[] results = await Task.WhenAll(tasks);
                    List<bool> listResults = results.ToList();
                    // For example, results {true, false, true} give failedCases true.
                    bool failedCases = listResults.Any(item => item == false);

                    if (SSLExceptionManagerCore.IsRunningProcess())
                        return;

                    // Only when all three checks return true is LoginSilence cleared and the main
                    // screen opened.
                    if (!failedCases)
                    {
                        //All ok continue sesion
                        DataManager.LoginSilence = false;
                        view.NavigateToMainActivity();
                    }
                    else
                    {
                        //there are unsatisfied consents to fill
                        bool resultConsents = listResults[0];
                        // The merge-accounts result at index 2 is not inspected here, so results
                        // {true, true, false} lead to neither a navigation nor a dialog.
                        bool resultSalesforce = listResults[1];
                        // Both branches can run in one attempt: the consents screen opens and the
                        // Salesforce dialog is also shown.
                        if (!resultConsents)
                        {
                            view.NavigateToCompletionConsentActivity();
                        }
                        if (!resultSalesforce)
                        {
                            string message = CommonsConstantsCO.MESSAGE_DIALOG_SALESFORCE_ERROR;
                            view.ShowDismissibleDialog(message);
                        }
                    }
                }
                else
                {
                    // Path taken when the normal login returns false: look up the legacy user,
                    // then fetch accounts for country "CO".
                    Log.Info("Login", "Enters to anormal login");
                    // The result is not used; only the SSL check follows.
                    await LoginUtils.GetLegacyUser();

                    if (SSLExceptionManagerCore.IsRunningProcess())
                        return;

                    bool resultGetAccounts = await LoginUtils.GetUserAccounts("CO");

                    if (SSLExceptionManagerCore.IsRunningProcess())
                        return;

                    // True opens the main screen; false sends the user to the completion screen.
                    if (resultGetAccounts)
                    {
                        view.NavigateToMainActivity();
                    }
                    else
                    {
                        view.NavigateToCompletionActivity();
                    }
                }
            }
            catch (ServiceErrorException ex)
            {
                // Service and connectivity errors are shown and swallowed, so callers see a normal
                // completion.
                view.ShowErrorMessage(ex.Message);
            }
            catch (NoInternetConnectionException ex)
            {
                view.ShowErrorMessage(ex.Message);
            }
            catch (System.Exception ex)
            {
                // Any other error is shown and rethrown as CustomException with the same message;
                // the main-thread lambdas that call this method log it.
                view.ShowErrorMessage(ex.Message);
                throw new CustomException(ex.Message);
            }
            finally
            {
                view.EnableLoginButton();
            }
        }

        /// <summary>
        /// Optionally asks whether to activate biometrics before logging in. Errors in that step
        /// are only written to the console, so the login still proceeds.
        /// </summary>
        internal async Task OnLoginButtonPressed()
        {
            try
            {
                //check if the user want do biometric activation
                bool shouldAskForBiometricActivation = await view.GetShouldAskForBiometricActivation();
                if (shouldAskForBiometricActivation)
                {
                    view.HideKeyBoard();
                    await view.ShowBiometricActivationAlert();
                }
            }
            catch (System.Exception e)
            {
                Console.WriteLine(e.Message, e);
            }

            // The login is posted to the main thread; this method returns once it is posted,
            // without waiting for the login to finish.
            MainThread.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    view.ShowLoading();
                    Log.Info("Login", $"It's main thread {MainThread.IsMainThread}");
                    // User name and password are read from the view when the posted action runs,
                    // not when the button was pressed.
                    await ClickEnterSession(view.GetUserName(), view.GetPassword());
                }
                catch (System.Exception error)
                {
                    Log.Error("Login", error.Message);
                }
                finally
                {
                    view.HideLoading();
                }
            });
        }

        /// <summary>
        /// Valida si los campos obligatorios tienen información
        /// </summary>
        public void TextChangeEditText(Android.App.Activity activity, EditText txtLoginUser, EditText txtLoginPassword, Button btnLoginEnter)
        {

            // Only the password decides the button state; with a password of "  " the button is
            // disabled whatever the user field holds.
            if (txtLoginPassword.Text.Trim().Length >= 1)
            {
                view.EnableLoginButton();
                view.SetEnableLoginButtonStyle();
            }
            else
            {
                view.DisableLoginButton();
                view.SetDisableLoginButtonStyle();
            }
        }

        /// <summary>
        /// Prompts for fingerprint authentication; on failure or cancel nothing else happens.
        /// </summary>
        internal async Task LoginUsingBiometric()
        {
            var request = new AuthenticationRequestConfiguration("Reconocimiento biometrico",
                "Confirma el reconocimiento biometrico para acceder a la aplicación");

            var result = await CrossFingerprint.Current.AuthenticateAsync(request);
            if (result.Authenticated)
            {
                // Reads the credentials stored by StoreUserCredentials after an earlier successful
                // normal login.
                var (username, password) = await LoginUtils.GetUserCredentials();
                // Only the user name is shown in the view; the password goes straight to
                // ClickEnterSession.
                view.SetUserName(username);
                Log.Info("Login", $"It's main thread {MainThread.IsMainThread}");
                MainThread.BeginInvokeOnMainThread(async () =>
                {
                    try
                    {
                        view.ShowLoading();
                        await ClickEnterSession(username, password);
                    }
                    catch (System.Exception e)
                    {
                        Log.Error("Login", e.Message);
                    }
                    finally
                    {
                        view.HideLoading();
                    }
                });
            }
        }

        /// <summary>
        /// Dialogo de información de ingreso a la aplicación con Evvanix
        /// </summary>
        public void ShowInfoDialog(Android.App.Activity activity)
        {
            // Custom dialog
            global::Android.App.Dialog dialog = new global::Android.App.Dialog(activity, Resource.Style.AppBottomSheetDialogTheme);

            // SetCancelable(false) stops back presses and outside taps from closing it, so
            // btnCancel is the only way out.
            dialog.SetContentView(Resource.Layout.onboarding_bottom_sheet);
            dialog.SetCancelable(false);
            // Elements
            TextView txtTitle = dialog.FindViewById<TextView>(Resource.Id.txtOnboardingBottomSheetText);        // Texto para el título
            Button btnCancel = dialog.FindViewById<Button>(Resource.Id.btnOnboardingBottomSheetClose);      // Botón para cerrar el dialogo

            // Set texts
            txtTitle.Text = activity.Resources.GetString(Resource.String.ingreso_texto);

            // Buttons listeners
            btnCancel.Click += (object a, EventArgs b) =>
            {
                dialog.Dismiss();
            };

            // The dialog window's status bar is made transparent before showing.
            dialog.Window.SetStatusBarColor(Color.Transparent);
            dialog.Show();
        }
    }
}
