/*
 * Shows the first recovery step, where the user enters a username and continues with Next. Button
 * taps and every text change are passed to the PasswordRecoveryEnterUsernamePresenter singleton
 * together with the views it changes, so the enabled state of Next and the field error are set
 * there. The back area closes the screen, and the Done key hides the keyboard and clears focus.
 */
using System;
using System.Text;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Common_Android.CrossSectionalComponents.CrossComponents;
using QuavaTia.Droid.Modules.Core;

namespace QuavaTia.Droid.App.PasswordRecovery
{
    /// <summary>
    /// Portrait only; declaring the orientation and screen size changes keeps the activity from
    /// being recreated when they happen.
    /// </summary>
    [Activity(Theme = "@style/ThemeNoToolbar", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize, ScreenOrientation = ScreenOrientation.Portrait)]
    public class PasswordRecoveryEnterUsernameActivity : BaseActivity, TextView.IOnEditorActionListener
    {
        private Button btnEnterUsernameNext;
        private EditText txtUsername;
        private LinearLayout llBtnBack;
        private TextView lblNameActivity;
        private Google.Android.Material.TextField.TextInputLayout tilUsername;
        protected override void OnCreate(Bundle savedInstanceState)
        {
    		base.OnCreate(savedInstanceState);
            SetContentView(ProvideLayoutId());
            // The activity is registered with the TypographyEvvanix singleton before any views are
            // looked up.
            TypographyEvvanix.Intance.SetActivity(this);
            btnEnterUsernameNext = FindViewById<Button>(Resource.Id.btnEnterUsernameNext);
            txtUsername = FindViewById<EditText>(Resource.Id.txtUsername);
            llBtnBack = FindViewById<LinearLayout>(Resource.Id.llBtnBack);
            tilUsername = FindViewById<Google.Android.Material.TextField.TextInputLayout>(Resource.Id.tilUsername);
            lblNameActivity = FindViewById<TextView>(Resource.Id.lblNameActivity);
            // The presenter disables the button, stores the text, starts navigation and re-enables
            // the button in that one call.
            btnEnterUsernameNext.Click += (sender, e) => {
                PasswordRecoveryEnterUsernamePresenter.Intance.ClickEnterUsernameNext(this, txtUsername, btnEnterUsernameNext);
            };
            // Runs on every keystroke and decides whether Next is usable and whether the error
            // shows.
            txtUsername.TextChanged += (sender, e) => {
                PasswordRecoveryEnterUsernamePresenter.Intance.TextChangeEditText(this, txtUsername, btnEnterUsernameNext, tilUsername);
            };
            //Validacion para boton de atras, activar o desactivar
            llBtnBack.Visibility = ViewStates.Visible; //cambiar en caso de requerir Dimensiones nuevas
            llBtnBack.Click += (sender, e) => {
                Finish();
            };
            // Done on the keyboard lands in OnEditorAction below.
            txtUsername.SetOnEditorActionListener(this);
            lblNameActivity.Text = this.Resources.GetString(Resource.String.password_recovery_label);
        }
        public bool OnEditorAction(TextView v, ImeAction actionId, KeyEvent e)
        {
            // Only Done is consumed; other actions return false and keep their default handling.
            var handled = false;
            if (actionId == ImeAction.Done)
            {
                TransverseUtilitiesAndroid.Intance.HideKeyboard(this, txtUsername);
                txtUsername.ClearFocus();
                handled = true;
            }
            return handled;
        }
        /// <summary>
        /// Layout read by SetContentView in OnCreate.
        /// </summary>
        public override int ProvideLayoutId() => Resource.Layout.activity_password_recovery_enter_username;
    }
}
