using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using Bussiness.Facade;
using Common.functions;
using Data.models.Response.User.Create;
using Data.models.Session;
using QuavaTia.Droid.Modules.Core;
using Xamarin.Essentials;

namespace QuavaTia.Droid.App.Merge
{
    /// <summary>
    /// Lists the legacy accounts found for the user (DataManager.UserAccounts, those not yet in the
    /// new store), each with a tickbox and its password, and merges the ticked ones into the
    /// signed-in account, or into the account being migrated when a migration token is pending.
    /// Skip merges none and carries on.
    /// </summary>
    [Activity(Theme = "@style/ThemeNoToolbar", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize, ScreenOrientation = ScreenOrientation.Portrait)]
    public class MergeActivity : BaseActivity
    {
        private LinearLayout llBtnBack;
        private TextView lblNameActivity;
        private LinearLayout llMerge;
        private Button btnMergeEnter;
        private Button btnMergeSkip;
        private Button btnMergeRecoverPassword;

        /// <summary>
        /// Each legacy account shown, with whether its tickbox is ticked. The presenter reads the
        /// typed password from the account itself.
        /// </summary>
        private readonly Dictionary<Account, bool> accountsToMerge = new Dictionary<Account, bool>();

        public override int ProvideLayoutId() => Resource.Layout.activity_merge;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(ProvideLayoutId());

            llBtnBack = FindViewById<LinearLayout>(Resource.Id.llBtnBack);
            lblNameActivity = FindViewById<TextView>(Resource.Id.lblNameActivity);
            llMerge = FindViewById<LinearLayout>(Resource.Id.llMerge);
            btnMergeEnter = FindViewById<Button>(Resource.Id.btnMergeEnter);
            btnMergeSkip = FindViewById<Button>(Resource.Id.btnMergeSkip);
            btnMergeRecoverPassword = FindViewById<Button>(Resource.Id.btnMergeRecoverPassword);

            lblNameActivity.Text = Resources.GetString(Resource.String.merge_title);
            llBtnBack.Visibility = ViewStates.Visible;
            llBtnBack.Click += (sender, e) => Finish();

            LoadAccounts();

            btnMergeEnter.Click += (sender, e) =>
            {
                MergePresenter.Intance.ClickButtonMergeNext(this, accountsToMerge, btnMergeEnter);
            };
            btnMergeSkip.Click += (sender, e) =>
            {
                MergePresenter.Intance.ClickButtonMergeNext(this, new Dictionary<Account, bool>(), btnMergeEnter);
            };
            // The passwords asked here are those of the legacy accounts, which are reset on the
            // legacy site; a country with no such page (an empty URL) uses the app's own password
            // recovery, as the reverse merge does.
            btnMergeRecoverPassword.Click += async (sender, e) =>
            {
                string url = UserBusinessFacade.GetUrlResetPasswordOld("CO");
                if (string.IsNullOrEmpty(url))
                {
                    ReverseMerge.ReverseMergePresenter.Intance.ClickRecoverPassword(this, btnMergeRecoverPassword);
                    return;
                }
                await Browser.OpenAsync(new Uri(url), BrowserLaunchMode.SystemPreferred);
            };

            MergePresenter.Intance.TextChangeEditText(this, accountsToMerge, btnMergeEnter);
        }

        /// <summary>
        /// One row per legacy account, inflated into llMerge.
        /// </summary>
        private void LoadAccounts()
        {
            IEnumerable<User> legacyUsers = DataManager.UserAccounts?.Users?.Where(user => !user.isEvvanixId) ?? Enumerable.Empty<User>();

            foreach (User user in legacyUsers)
            {
                Account account = new Account
                {
                    username = GetUsername(user),
                    password = "",
                    legacyChannel = user.legacyChannel
                };
                accountsToMerge.Add(account, false);

                View row = LayoutInflater.Inflate(Resource.Layout.account_merge, llMerge, false);
                CheckBox accountCheck = row.FindViewById<CheckBox>(Resource.Id.account_check);
                TextView accountName = row.FindViewById<TextView>(Resource.Id.account_name);
                EditText txtMergePassword = row.FindViewById<EditText>(Resource.Id.txtMergePassword);

                accountName.Text = string.IsNullOrEmpty(account.legacyChannel) ? account.username : account.username + " (" + account.legacyChannel + ")";

                accountCheck.CheckedChange += (sender, e) =>
                {
                    accountsToMerge[account] = e.IsChecked;
                    MergePresenter.Intance.TextChangeEditText(this, accountsToMerge, btnMergeEnter);
                };
                txtMergePassword.TextChanged += (sender, e) =>
                {
                    account.password = txtMergePassword.Text;
                    MergePresenter.Intance.TextChangeEditText(this, accountsToMerge, btnMergeEnter);
                };

                llMerge.AddView(row);
            }
        }

        /// <summary>
        /// The username the legacy account signs in with: its e-mail, else its phone, else its
        /// alphanumeric name.
        /// </summary>
        private static string GetUsername(User user)
        {
            if (!string.IsNullOrEmpty(user.usernames?.email))
            {
                return user.usernames.email;
            }
            if (!string.IsNullOrEmpty(user.usernames?.phoneNumber))
            {
                return user.usernames.phoneNumber;
            }
            return user.usernames?.alphaNumeric;
        }
    }
}
