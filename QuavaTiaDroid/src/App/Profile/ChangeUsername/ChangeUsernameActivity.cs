/*
 * Opens a username change by reading the first stored AccountInfo and showing its e-mail and
 * phone. It also publishes both values in DataManager.usernames under the keys EMAIL and PHONE,
 * where later steps look them up. The two radio buttons and the Finish button pass every decision
 * to ChangeUsernamePresenter.Instance, handing over the views on each call. The final presenter
 * call in OnCreate sets the starting state of Next.
 */
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using Common.functions;
using Data.models.Response.User.Retrieve;
using QuavaTia.Droid.Modules.Core;

namespace QuavaTia.Droid.App.Profile.ChangeUsername
{
    /// <summary>
    /// First step of a username change of the signed-in user: shows the e-mail and the phone of
    /// the stored account and lets the user pick the one to replace.
    /// </summary>
    [Activity(Theme = "@style/ThemeNoToolbar", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize, ScreenOrientation = ScreenOrientation.Portrait)]
    public class ChangeUsernameActivity : BaseActivity
    {
        private LinearLayout llBtnBack;
        private TextView lblNameActivity;
        private RadioButton rbtnEmail;
        private RadioButton rbtnPhone;
        private TextView txtChangeUsernameEmail;
        private TextView txtChangeUsernamePhone;
        private Button btnChangeUsernameFinish;

        public override int ProvideLayoutId() => Resource.Layout.activity_change_username;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(ProvideLayoutId());

            llBtnBack = FindViewById<LinearLayout>(Resource.Id.llBtnBack);
            lblNameActivity = FindViewById<TextView>(Resource.Id.lblNameActivity);
            rbtnEmail = FindViewById<RadioButton>(Resource.Id.rbtnEmail);
            rbtnPhone = FindViewById<RadioButton>(Resource.Id.rbtnPhone);
            txtChangeUsernameEmail = FindViewById<TextView>(Resource.Id.txtChangeUsernameEmail);
            txtChangeUsernamePhone = FindViewById<TextView>(Resource.Id.txtChangeUsernamePhone);
            btnChangeUsernameFinish = FindViewById<Button>(Resource.Id.btnChangeUsernameFinish);

            lblNameActivity.Text = Resources.GetString(Resource.String.change_username);
            llBtnBack.Visibility = ViewStates.Visible;
            llBtnBack.Click += (sender, e) => Finish();

            // The presenters of the next steps read the current usernames by kind.
            AccountInfo accountInfo = DataManager.RealmInstance.All<AccountInfo>().FirstOrDefault();
            // The dictionary is replaced each time the screen is created. If no AccountInfo is
            // stored, both entries hold null.
            DataManager.usernames = new Dictionary<string, string>
            {
                { "EMAIL", accountInfo?.email },
                { "PHONE", accountInfo?.phoneNumber }
            };
            // With no stored account, both text views are left blank.
            txtChangeUsernameEmail.Text = accountInfo?.email;
            txtChangeUsernamePhone.Text = accountInfo?.phoneNumber;

            rbtnEmail.Click += (sender, e) =>
            {
                ChangeUsernamePresenter.Instance.ClickEmailCheckBox(this, rbtnEmail, rbtnPhone, btnChangeUsernameFinish);
            };
            rbtnPhone.Click += (sender, e) =>
            {
                ChangeUsernamePresenter.Instance.ClickPhoneCheckBox(this, rbtnEmail, rbtnPhone, btnChangeUsernameFinish);
            };
            // Both username text views are passed, so the presenter reads the shown values rather
            // than the dictionary.
            btnChangeUsernameFinish.Click += (sender, e) =>
            {
                ChangeUsernamePresenter.Instance.ClickBtnResetUsernameFinish(this, btnChangeUsernameFinish, rbtnEmail, rbtnPhone, txtChangeUsernameEmail, txtChangeUsernamePhone);
            };

            // Nothing is chosen when the screen opens, so the presenter leaves Next disabled.
            ChangeUsernamePresenter.Instance.ClickEmailCheckBox(this, rbtnEmail, rbtnPhone, btnChangeUsernameFinish);
        }
    }
}
