using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using Common.functions;
using QuavaTia.Droid.Modules.Core;

namespace QuavaTia.Droid.App.UsernameRecovery
{
    /// <summary>
    /// Second step of the username recovery: shows the e-mail and the phone of the account found by
    /// document (DataManager.usernames) and lets the user pick the one to replace. The code is then
    /// sent to the other one.
    /// </summary>
    [Activity(Theme = "@style/ThemeNoToolbar", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize, ScreenOrientation = ScreenOrientation.Portrait)]
    public class UsernameRecoveryActivity : BaseActivity
    {
        private LinearLayout llBtnBack;
        private TextView lblNameActivity;
        private LinearLayout recoveryUserEmailContainer;
        private LinearLayout recoveryUserPhoneContainer;
        private RadioButton rbtnEmail;
        private RadioButton rbtnPhone;
        private TextView txtRecoverUserEmail;
        private TextView txtRecoverUserPhone;
        private Button btnRecoverUserFinish;

        public override int ProvideLayoutId() => Resource.Layout.activity_select_username;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(ProvideLayoutId());

            llBtnBack = FindViewById<LinearLayout>(Resource.Id.llBtnBack);
            lblNameActivity = FindViewById<TextView>(Resource.Id.lblNameActivity);
            recoveryUserEmailContainer = FindViewById<LinearLayout>(Resource.Id.recoveryUserEmailContainer);
            recoveryUserPhoneContainer = FindViewById<LinearLayout>(Resource.Id.recoveryUserPhoneContainer);
            rbtnEmail = FindViewById<RadioButton>(Resource.Id.rbtnEmail);
            rbtnPhone = FindViewById<RadioButton>(Resource.Id.rbtnPhone);
            txtRecoverUserEmail = FindViewById<TextView>(Resource.Id.txtRecoverUserEmail);
            txtRecoverUserPhone = FindViewById<TextView>(Resource.Id.txtRecoverUserPhone);
            btnRecoverUserFinish = FindViewById<Button>(Resource.Id.btnRecoverUserFinish);

            lblNameActivity.Text = Resources.GetString(Resource.String.recover_username_header);
            llBtnBack.Visibility = ViewStates.Visible;
            llBtnBack.Click += (sender, e) => Finish();

            // A kind the account does not have cannot be chosen, so its row is hidden.
            string email = GetUsername("EMAIL");
            // Missing map or missing key both give null, which hides that row.
            string phone = GetUsername("PHONE");
            txtRecoverUserEmail.Text = email;
            txtRecoverUserPhone.Text = phone;
            // An account with a single kind shows one row, so only that kind can be chosen.
            recoveryUserEmailContainer.Visibility = string.IsNullOrEmpty(email) ? ViewStates.Gone : ViewStates.Visible;
            recoveryUserPhoneContainer.Visibility = string.IsNullOrEmpty(phone) ? ViewStates.Gone : ViewStates.Visible;

            rbtnEmail.Click += (sender, e) =>
            {
                UsernameRecoveryPresenter.Instance.ClickEmailCheckBox(this, rbtnEmail, rbtnPhone, btnRecoverUserFinish);
            };
            rbtnPhone.Click += (sender, e) =>
            {
                UsernameRecoveryPresenter.Instance.ClickPhoneCheckBox(this, rbtnEmail, rbtnPhone, btnRecoverUserFinish);
            };
            btnRecoverUserFinish.Click += (sender, e) =>
            {
                // The shown texts are passed in so the presenter reads the usernames from the
                // screen.
                UsernameRecoveryPresenter.Instance.ClickBtnResetUsernameFinish(this, btnRecoverUserFinish, rbtnEmail, rbtnPhone, txtRecoverUserEmail, txtRecoverUserPhone);
            };

            // Nothing is chosen when the screen opens, so the presenter leaves Next disabled.
            UsernameRecoveryPresenter.Instance.ClickEmailCheckBox(this, rbtnEmail, rbtnPhone, btnRecoverUserFinish);
        }

        private static string GetUsername(string kind)
        {
            // Returns null when DataManager.usernames was never filled or holds no entry for the
            // kind; a stored null also comes back as null.
            return DataManager.usernames != null && DataManager.usernames.TryGetValue(kind, out string value) ? value : null;
        }
    }
}
