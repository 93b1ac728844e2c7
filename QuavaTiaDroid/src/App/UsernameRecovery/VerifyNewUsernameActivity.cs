/*
 * Shows the screen where the user types the six-digit verification code sent for a username change
 * or reset. Taps and text edits go to the shared VerifyNewUsernamePresenter. It enables the finish
 * button only for a six-character code and picks the verification call from the "FLOW" intent
 * extra. The resend button sends a new code directly through ValidationAndroid.
 */
using Android.App;
using Android.OS;
using Android.Text;
using Android.Widget;
using QuavaTia.Droid.App.Dialogs;
using QuavaTia.Droid.App.UsernameRecovery;
using QuavaTia.Droid.App.Utils;
using QuavaTia.Droid.Modules.Core;
using Google.Android.Material.TextField;
using System;

namespace QuavaTia.Droid.App.UsernameRecovery
{
    [Activity(Theme = "@style/ThemeNoToolbarRecoverPassword", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize, ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class VerifyNewUsernameActivity : BaseActivity
    {
        private Button btnVerifyUsernameResend;
        private Button btnVerifyUsernameFinish;
        private EditText txtVeriyUsernameCode;
        private LinearLayout llBtnBack;
        private TextInputLayout tilResetCodeVerifyUsername;
        private TextView lblNameActivity;
        private TextView lblVerifyUsername;
        public override int ProvideLayoutId() => Resource.Layout.activity_verifyusername;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(ProvideLayoutId());

            btnVerifyUsernameResend = FindViewById<Button>(Resource.Id.btnVerifyChangeCodeResend);
            btnVerifyUsernameFinish = FindViewById<Button>(Resource.Id.btnVerifyUsernameFinish);
            txtVeriyUsernameCode = FindViewById<EditText>(Resource.Id.txtVeriyUsernameCode);
            llBtnBack = FindViewById<LinearLayout>(Resource.Id.llButtonBack);
            tilResetCodeVerifyUsername = FindViewById<TextInputLayout>(Resource.Id.til_password);
            lblNameActivity = FindViewById<TextView>(Resource.Id.nameActivity);
            lblVerifyUsername = FindViewById<TextView>(Resource.Id.lblVerifyUsername);

            // Resend uses the "RESET_USERNAME_2" key, unlike the "RESET_USERNAME_1" key that
            // UsernameRecoveryPresenter uses when it sends the first code.
            btnVerifyUsernameResend.Click += async delegate
            {
                await ValidationAndroid.sendMobileOTP(this, "RESET_USERNAME_2", true);
            };

            btnVerifyUsernameFinish.Click += delegate
            {
                // The code text is read at tap time and passed as a string. The presenter disables
                // the button while the verification call runs.
                VerifyNewUsernamePresenter.Instance.ClickEnterUsernameNext(this, txtVeriyUsernameCode.Text, btnVerifyUsernameFinish);
            };

            // Each edit re-checks the length, so the finish button follows the code as it is
            // typed. Before the first edit, the button keeps the state set in the layout.
            txtVeriyUsernameCode.TextChanged += delegate
            {
                VerifyNewUsernamePresenter.Instance.TextChangeEditText(this, txtVeriyUsernameCode, btnVerifyUsernameFinish);
            };

            llBtnBack.Visibility = Android.Views.ViewStates.Visible;
            llBtnBack.Click += (object sender, EventArgs e) =>
            {
                Finish();
            };

            lblNameActivity.Text = Resources.GetString(Resource.String.titulo_verifyservicies);

            // The prompt changes only when the chosen username is the phone one; otherwise the
            // layout's text stays.
            VerifyNewUsernamePresenter.Instance.SetTextActivity(lblVerifyUsername);

            btnVerifyUsernameResend.SetTextColor(Resources.GetColor(Resource.Color.btn_evvanix_resend_code_black_hover));
        }

    }
}
