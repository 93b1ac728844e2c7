using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Common_Android.CrossSectionalComponents.CrossComponents;
using QuavaTia.Droid.App.AdobeAnalytics;
using QuavaTia.Droid.App.Utils;
using QuavaTia.Droid.Modules.Core;

namespace QuavaTia.Droid.App.Register
{
    /// <summary>
    /// Code screen opened after a registration form (extra ADOBE_TRANSACTION, reported to
    /// analytics) or after the profile completion of a legacy account. The SMS code was already
    /// sent by the screen that opened it.
    /// </summary>
    [Activity(Theme = "@style/ThemeNoToolbar", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize, ScreenOrientation = ScreenOrientation.Portrait)]
    public class VerifyCheckInActivity : BaseActivity, TextView.IOnEditorActionListener
    {
        private LinearLayout llBtnBack;
        private TextView lblNameActivity;
        private TextView lblVerify;
        private EditText txtVerifyCode;
        private Button btnVerifyResend;
        private Button btnVerifyFinish;

        public override int ProvideLayoutId() => Resource.Layout.activity_verify_otp;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(ProvideLayoutId());

            llBtnBack = FindViewById<LinearLayout>(Resource.Id.llBtnBack);
            lblNameActivity = FindViewById<TextView>(Resource.Id.lblNameActivity);
            lblVerify = FindViewById<TextView>(Resource.Id.lblVerify);
            txtVerifyCode = FindViewById<EditText>(Resource.Id.txtVerifyCode);
            btnVerifyResend = FindViewById<Button>(Resource.Id.btnVerifyResend);
            btnVerifyFinish = FindViewById<Button>(Resource.Id.btnVerifyFinish);

            lblNameActivity.Text = Resources.GetString(Resource.String.titulo_verifyservicies);
            // The presenter writes the text that tells the user where the code was sent.
            VerifyCheckInPresenter.Intance.SetTextActivity(lblVerify);

            llBtnBack.Visibility = ViewStates.Visible;
            llBtnBack.Click += (sender, e) => Finish();

            txtVerifyCode.TextChanged += (sender, e) =>
            {
                VerifyCheckInPresenter.Intance.TextChangeEditText(this, txtVerifyCode, btnVerifyFinish);
            };
            // Done only hides the keyboard; the code is sent with the Finish button.
            txtVerifyCode.SetOnEditorActionListener(this);

            btnVerifyResend.Click += async (sender, e) =>
            {
                // The resend uses the same OTP process the presenter reports for this screen.
                await ValidationAndroid.sendMobileOTP(this, VerifyCheckInPresenter.Intance.GetOTPProcess(), true);
            };

            btnVerifyFinish.Click += (sender, e) =>
            {
                VerifyCheckInPresenter.Intance.ClickVerifyFinish(this, txtVerifyCode, btnVerifyFinish);
            };

            // Sets the Finish button for the empty code before the user types.
            VerifyCheckInPresenter.Intance.TextChangeEditText(this, txtVerifyCode, btnVerifyFinish);
            btnVerifyResend.SetTextColor(Resources.GetColor(Resource.Color.btn_evvanix_resend_code_black_hover));

            // Only the registration forms pass this extra, so the legacy profile path reports
            // nothing to analytics.
            if (!string.IsNullOrEmpty(Intent.GetStringExtra("ADOBE_TRANSACTION")))
            {
                AdobeHelper.TrackEvent(true, Intent.GetStringExtra("ADOBE_TRANSACTION"));
            }
        }

        public bool OnEditorAction(TextView v, [GeneratedEnum] ImeAction actionId, KeyEvent e)
        {
            bool handled = false;
            if (actionId == ImeAction.Done)
            {
                TransverseUtilitiesAndroid.Intance.HideKeyboard(this, txtVerifyCode);
                txtVerifyCode.ClearFocus();
                handled = true;
            }
            return handled;
        }
    }
}
