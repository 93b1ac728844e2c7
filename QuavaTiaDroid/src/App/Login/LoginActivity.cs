/*
 * Login screen that acts as the view for LoginPresenter. It binds the fields, forwards taps and
 * text changes to the presenter, and exposes the getters, setters, dialogs and navigation the
 * presenter calls back. A "CODE" extra completes a Facebook login through SocialLoginPresenter,
 * and a "registroSocial" extra of "registro-social" restarts the Facebook flow. Biometric login is
 * tried from both OnCreate and SetFieldEvents, and the biometricLoginStarted flag lets only the
 * first of them start it. The answer to the activation dialog updates a request counter kept by
 * BiometricLogin.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.Core.App;
using AndroidX.Core.Content;
using Common.functions;
using Common_Android.CrossSectionalComponents.CrossComponents;
using Common_Android.CrossSectionalComponents.CrossViewControllers;
using QuavaTia.Droid.App.AdobeAnalytics;
using QuavaTia.Droid.App.Completion;
using QuavaTia.Droid.App.Dialogs;
using QuavaTia.Droid.App.PasswordRecovery;
using QuavaTia.Droid.App.SocialLogin;
using QuavaTia.Droid.App.SSLExceptionManager;
using QuavaTia.Droid.App.Utils;
using QuavaTia.Droid.Modules.Core;
using Google.Android.Material.TextField;
using Newtonsoft.Json;
using Data.services.Base;
using Data.services.Delegate;
using Xamarin.Essentials;
using Bussiness.Facade;
using Fragment = AndroidX.Fragment.App.Fragment;
using QuavaTia.Droid.App.CompletionConsent;

namespace QuavaTia.Droid.App.Login
{
    /// <summary>
    /// Class in charge of logging in the application.
    /// </summary>
    [Activity(Theme = "@style/ThemeNoToolbar", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize, ScreenOrientation = ScreenOrientation.Portrait)]
    public class LoginActivity : BaseActivity, ILoginView, EditText.IOnEditorActionListener
    {
        BiometricLogin biometricLogin;
        /// <summary>
        /// Set before the biometric login is awaited. OnCreate and SetFieldEvents each check it
        /// after their own ShouldTryBiometricLogin await, and both continue on the UI thread, so
        /// only one of them gets past the check.
        /// </summary>
        private bool biometricLoginStarted;
        private LoginPresenter presenter;
        private SocialLoginPresenter socialLoginPresenter;

        private Button btnLoginEnter;
        private Button btnLoginRecoverPassword;
        private Button btnLoginRecoverUsername;
        private Button btnLoginGoogle;
        private Button btnLoginFacebook;

        private LinearLayout llLogin;
        private LinearLayout llBtnBack;

        private EditText txtLoginUser;
        private EditText txtLoginPassword;
        private TextView lblNameActivity;
        private TextInputLayout tilLoginUser;

        private ImageView infobtn;

        /// <summary>Provides the layout to use in the activity.</summary>
        public override int ProvideLayoutId() => Resource.Layout.login_activity;
        /// <summary>Method called at the beginning of the life cycle, in which the view is created, if it does not exist, and some variables are initialized.</summary>
        /// <param name="savedInstanceState"></param>
        protected override async void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(ProvideLayoutId());
            biometricLogin = new BiometricLogin(BaseContext, this);
            // Created before SetFieldEvents runs, because its handlers and its biometric check use
            // the presenter.
            presenter = new LoginPresenter(this);

            // SetFieldEvents is async void and not awaited. It runs up to its first await, then
            // OnCreate continues here while both biometric checks are pending.
            FindViews();
            SetFieldEvents();

            // Check social login redirect
            var newIntent = Intent;
            // Null-conditional reads keep a missing Intent from throwing. A non-empty CODE takes
            // priority over the registroSocial marker.
            var code = newIntent?.GetStringExtra("CODE");
            var events = newIntent?.GetStringExtra("registroSocial");

            if (!string.IsNullOrEmpty(code))
            {
                // Not awaited, so OnCreate goes on to the biometric check while the social login
                // runs.
                _ = CheckSocialLoginRedirectAsync(code);
            }
            else if (events == "registro-social")
            {
                // Without a CODE, the "registro-social" marker reopens the Facebook login at once.
                OnSocialButtonClick("facebook");
            }

            //check for biometric activation
            try
            {
                // Second of two identical biometric checks; see biometricLoginStarted. Failures
                // are only written to the console, so manual login stays available.
                var canTryBiometricLogin = await biometricLogin.ShouldTryBiometricLogin();
                if (canTryBiometricLogin && !biometricLoginStarted)
                {
                    biometricLoginStarted = true;
                    await presenter.LoginUsingBiometric();
                }
            } catch (Exception ex) {
                System.Console.WriteLine(ex.Message, ex);
            }

            // Runs only after this method's biometric attempt has finished or failed.
            ValidationUtility.CloseSession();

            try
            {
                var parameters = new Dictionary<string, string>();
                parameters.Add("login_type", "email_test");
                parameters.Add("user_type", "private");
                parameters.Add("user_id", "jdoe@mail.example");

            }
            catch (Exception ex)
            {
                Log.Error("LoginActivity::" + "onCreate()" + "->", ex.Message);
            }
        }
        /// <summary>Link views to their respective variables.</summary>
        private void FindViews()
        {
            btnLoginEnter = FindViewById<Button>(Resource.Id.btnLoginEnter);
            btnLoginRecoverPassword = FindViewById<Button>(Resource.Id.btnLoginRecoverPassword);
            btnLoginRecoverUsername = FindViewById<Button>(Resource.Id.btnLoginRecoverUsername);
            btnLoginGoogle = FindViewById<Button>(Resource.Id.btnLoginGoogle);
            btnLoginFacebook = FindViewById<Button>(Resource.Id.btnLoginFacebook);

            llLogin = FindViewById<LinearLayout>(Resource.Id.llLogin);

            txtLoginUser = FindViewById<EditText>(Resource.Id.txtLoginUser);
            txtLoginPassword = FindViewById<EditText>(Resource.Id.txtLoginPassword);
            tilLoginUser = FindViewById<TextInputLayout>(Resource.Id.tilLoginUser);

            infobtn = FindViewById<ImageView>(Resource.Id.infobtn);

            llBtnBack = FindViewById<LinearLayout>(Resource.Id.llBtnBack);
            lblNameActivity = FindViewById<TextView>(Resource.Id.lblNameActivity);
        }
        /// <summary>Defines the actions that the UI controls will have when they have been selected by the user.</summary>
        private async void SetFieldEvents()
        {
            // Handled stays false, so every key still reaches the field, space included. A space
            // key first trims leading and trailing spaces from the current text.
            txtLoginUser.KeyPress += (sender, e) =>
            {
                e.Handled = false;
                if (e.KeyCode == Keycode.Space)
                {
                    txtLoginUser.Text = txtLoginUser.Text.Trim();
                }
            };

            btnLoginGoogle.Click += (a, b) => OnSocialButtonClick("google");
            btnLoginFacebook.Click += (a, b) => OnSocialButtonClick("facebook");
            btnLoginEnter.Click += async (a, b) => {
                // Clears the social provider in shared DataManager state before the credential
                // login starts.
                Common.functions.DataManager.socialProvider = "";
                await presenter.OnLoginButtonPressed();
            };
            btnLoginRecoverPassword.Click += (a, b) => {
                AdobeHelper.TrackEvent(true, "password_recovery");
                this.presenter.ClickPasswordRecovery();
            };
            btnLoginRecoverUsername.Click += (a, b) => {
                AdobeHelper.TrackEvent(true, "username_recovery");
                this.presenter.ClickRecoverUsername(this, this.txtLoginUser, this.btnLoginRecoverUsername);
            };

            // Touching the layout background clears focus from both text fields.
            llLogin.Touch += (a, b) => this.presenter.EditTextsClearFocus(this, this.txtLoginUser, this.txtLoginPassword);

            // Each change in either field has the presenter re-evaluate the login button from both
            // values, then strips whitespace from the field that changed.
            txtLoginUser.TextChanged += (a, b) => {
                this.presenter.TextChangeEditText(this, this.txtLoginUser, this.txtLoginPassword, this.btnLoginEnter);
                ValidationAndroid.FilterWhiteSpace(txtLoginUser);
            };
            txtLoginPassword.TextChanged += (a, b) => {
                this.presenter.TextChangeEditText(this, this.txtLoginUser, this.txtLoginPassword, this.btnLoginEnter);
                ValidationAndroid.FilterWhiteSpace(txtLoginPassword);
            };
            // Any focus change on the password field triggers the presenter's message check on the
            // username field and its layout.
            txtLoginPassword.FocusChange += (a, b) => this.presenter.EditTextMessageValidation(this, txtLoginUser, tilLoginUser);

            infobtn.Click += (a, b) => this.presenter.ShowInfoDialog(this);

            // Routes the password keyboard's action key to OnEditorAction.
            this.txtLoginPassword.SetOnEditorActionListener(this);

            this.llBtnBack.Visibility = ViewStates.Visible;
            this.llBtnBack.Click += (a, b) => this.Finish();
            lblNameActivity.Text = "Iniciar sesión";

            var color = ContextCompat.GetColor(this, Resource.Color.btn_ar_background);
            var textColor = new Color(color);
            btnLoginRecoverPassword.SetTextColor(textColor);
            btnLoginRecoverUsername.SetTextColor(textColor);
            infobtn.SetColorFilter(textColor);

            try
            {
                // Duplicate check; see biometricLoginStarted. Because SetFieldEvents is called
                // first, it reaches this await before OnCreate reaches its own.
                var canTryBiometricLogin = await biometricLogin.ShouldTryBiometricLogin();
                if (canTryBiometricLogin && !biometricLoginStarted)
                {
                    biometricLoginStarted = true;
                    await presenter.LoginUsingBiometric();
                }
            } catch (Exception ex) {
                System.Console.WriteLine(ex.Message, ex);
            }

            ValidationUtility.CloseSession();
        }

        /// <summary>
        /// Show dialog asking if user wants to activate his biometric authentication
        /// </summary>
        public Task ShowBiometricActivationAlert()
        {
            // The returned task completes only when one of the two buttons is tapped, because the
            // dialog cannot be cancelled. Its result is true for accept and false for deny, though
            // the declared return type is the plain Task.
            var completionTask = new TaskCompletionSource<bool>();
            var biometricDialoogText = GetString(Resource.String.biometric_activation_dialog);
            var dialog = new Dialog(this, Resource.Style.ACDialogCustomStyle);
            dialog.SetCancelable(false);
            dialog.SetContentView(Resource.Layout.login_dialog_message);
            var messageViewer = dialog.FindViewById<TextView>(Resource.Id.lblLoginDialogMessageAuthError);
            var denyButton = dialog.FindViewById<Button>(Resource.Id.btnLoginDialogMessageDeny);
            var acceptButton = dialog.FindViewById<Button>(Resource.Id.btnLoginDialogMessageAccept);
            messageViewer.Text = biometricDialoogText;
            denyButton.Text = "No";

            // Records the choice first, then completes the task, then dismisses the dialog.
            denyButton.Click += (a, b) =>
            {
                SetBiometricActive(false);
                completionTask.SetResult(false);
                dialog.Dismiss();
            };

            acceptButton.Text = "Si";
            acceptButton.Click += (a, b) =>
            {
                SetBiometricActive(true);
                completionTask.SetResult(true);
                dialog.Dismiss();
            };

            dialog.Window.SetStatusBarColor(Android.Graphics.Color.Transparent);
            dialog.Show();

            return completionTask.Task;
        }


        /// <summary>
        /// Accepting stores 3 as the activation request count, and declining adds one to the stored
        /// count. Example: a count of 1 becomes 2 on decline, and any count becomes 3 on accept.
        /// The same 3 is the argument passed to ShouldAskForBiometricActivation below.
        /// </summary>
        private void SetBiometricActive(bool active)
        {
            this.biometricLogin.SetBiometricAuthenticationActive(active);
            if (active) this.biometricLogin.SetNumberOfBiometricActivationRequest(3);
            else
            {
                int number = this.biometricLogin.GetNumberOfBiometricActivationRequest();
                this.biometricLogin.SetNumberOfBiometricActivationRequest(++number);
            }
        }

        /// <summary>
        /// Facebook opens a login URL built for "CO" and "ANDROID" in whatever app handles
        /// ACTION_VIEW, then returns. Any other idp, such as "google", opens SocialLoginActivity
        /// with the name in the "IDP" extra.
        /// </summary>
        private void OnSocialButtonClick(string idp)
        {
            string auxString = "";
            if (object.Equals(idp, "facebook"))
            {
                string url = Bussiness.Facade.UserBusinessFacade.GetURLFacebookForPlatform(
                    idp, "CO", "ANDROID");
                auxString = url;

                Intent intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(url));
                StartActivity(intent);
                return;
            }
            Intent lintent = new Intent(this, typeof(SocialLoginActivity));
            lintent.PutExtra("IDP", idp);
            StartActivity(lintent);
        }

        /// <summary> In charge of normal navigation between components of the application </summary>
        /// <param name="v"> View that implements the action </param>
        /// <param name="actionId"> Action taken </param>
        /// <param name="e"> Key event that triggered the action </param>
        public bool OnEditorAction(TextView v, [GeneratedEnum] Android.Views.InputMethods.ImeAction actionId, KeyEvent e)
        {
            // Only the Done action is consumed: the keyboard hides and the password field loses
            // focus. Any other action returns false, so the system's default handling runs.
            bool handled = false;

            if (actionId == Android.Views.InputMethods.ImeAction.Done)
            {
                TransverseUtilitiesAndroid.Intance.HideKeyboard(this, txtLoginPassword);
                this.txtLoginPassword.ClearFocus();
                handled = true;
            }

            return handled;
        }

        /// <summary>Shows the loading dialog.</summary>
        public void ShowLoading() => LoadingDialog.ViewDialogoLoading(this);
        /// <summary>Hide the loading dialog.</summary>
        public void HideLoading() => LoadingDialog.CloseDialogoLoading();
        /// <summary>Enables the login button.</summary>
        public void EnableLoginButton() => this.btnLoginEnter.Enabled = true;
        /// <summary>Disables the login button.</summary>
        public void DisableLoginButton() => this.btnLoginEnter.Enabled = false;
        /// <summary>Enables the password recovery button.</summary>
        public void EnablePasswordRecoveryButton() => this.btnLoginRecoverPassword.Enabled = true;
        /// <summary>Disables the password recovery button.</summary>
        public void DisablePasswordRecoveryButton() => this.btnLoginRecoverPassword.Enabled = false;

        /// <summary>Set the specific active color button design.</summary>
        public void SetEnableLoginButtonStyle()
        {
            // Changes only the look; the Enabled state is set separately through
            // EnableLoginButton.
            this.btnLoginEnter.Background = ContextCompat.GetDrawable(this, Resource.Drawable.general_button);
            this.btnLoginEnter.SetTextColor(new Color(ContextCompat.GetColor(this, Resource.Color.constant_whiteFFF)));
        }

        /// <summary>Set the specific inactive color button design.</summary>
        public void SetDisableLoginButtonStyle()
        {
            this.btnLoginEnter.Background = ContextCompat.GetDrawable(this, Resource.Drawable.general_button_disable);
            this.btnLoginEnter.SetTextColor(new Color(ContextCompat.GetColor(this, Resource.Color.button_enable_text)));
        }

        /// <summary>Show a dismissible dialog.</summary>
        /// <param name="message">Message to show</param>
        public void ShowDismissibleDialog(string message) => MessageActionDismissDialog.ViewDialog(this, message);

        /// <summary>Show an error toast.</summary>
        /// <param name="message">Message to show</param>
        public void ShowErrorMessage(string message) => ValidationAndroid.ShowErrorMessage(message, this);

        /// <summary>Method in charge of moving to the main menu</summary>
        public void NavigateToMainActivity()
        {
            Log.Info("Login", "Navigate to main activity");
            // This activity is not finished, so it stays on the back stack behind MainActivity.
            StartActivity(new Intent(this, typeof(Modules.Main.MainActivity)));
        }

        /// <summary>Method in charge of moving to the choose profile.</summary>
        public void NavigateToCompletionActivity()
        {
            StartActivity(new Intent(this, typeof(CompletionActivity)));
        }
        /// <summary>Method that calls the password recovery.</summary>
        public void NavigateToPasswordRecoveryActivity()
        {
            StartActivity(new Intent(this, typeof(PasswordRecoveryEnterUsernameActivity)));
        }

        /// <summary>Sets the username.</summary>
        /// <param name="username"></param>
        public void SetUserName(string username) => txtLoginUser.Text = username;
        /// <summary>Sets the password.</summary>
        /// <param name="password"></param>
        public void SetPassword(string password) => txtLoginPassword.Text = password;
        /// <summary>Gets the username.</summary>
        public string GetUserName() => txtLoginUser.Text;
        /// <summary>Gets the password.</summary>
        public string GetPassword() => txtLoginPassword.Text;
        /// <summary>Hide keyboard.</summary>
        public void HideKeyBoard()
        {
            var imm = (Android.Views.InputMethods.InputMethodManager)GetSystemService(InputMethodService);
            // With no focused view, the token passed is null.
            imm.HideSoftInputFromWindow(this.CurrentFocus?.WindowToken, Android.Views.InputMethods.HideSoftInputFlags.NotAlways);
        }

        // Method to handle social login redirect
        private async Task CheckSocialLoginRedirectAsync(string code)
        {
            // Each redirect creates a new SocialLoginPresenter, replacing any previous one in the
            // field.
            socialLoginPresenter = new SocialLoginPresenter();

            // Set the flag to indicate a login with Facebook
            Xamarin.Essentials.Preferences.Set("checkLoginWithFacebook", true);

            // Uses the Facebook redirect URI for "CO", the same country passed when
            // OnSocialButtonClick built the login URL.
            await socialLoginPresenter.PerformSocialLogin(this, code, LoginServiceDelegate.Instance.GetFacebookRedirectURIForAndroid("CO"));

            // Reset the flag after login is done
            Xamarin.Essentials.Preferences.Set("checkLoginWithFacebook", false);
                
        }

        public void ShowSSLExceptionActivity()
        {
            SSLExceptionManagerCore.ShowExceptionManagerActivity(null);
        }

        public bool CheckIfHasBiometricAuthActive()
        {
            return this.biometricLogin.CheckIfHasBiometricAuthActive();
        }

        public void SetHasBiometricAuthInPreferences(bool hasData)
        {
            this.biometricLogin.SetHasBiometricAuthData(hasData);
        }

        public Task<bool> GetShouldAskForBiometricActivation()
        {
            // The threshold 3 matches the count SetBiometricActive stores when the user accepts.
            return this.biometricLogin.ShouldAskForBiometricActivation(3);
        }

        public void SetBiometricAuthenticationActive(bool isActive)
        {
            this.biometricLogin.SetBiometricAuthenticationActive(isActive);
        }

        public void NavigateToCompletionConsentActivity()
        {
            StartActivity(new Intent(this, typeof(CompletionConsentActivity)));
        }
    }
}
