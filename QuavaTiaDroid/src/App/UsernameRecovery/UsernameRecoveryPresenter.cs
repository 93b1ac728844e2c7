/*
 * Drives the first username-recovery screen. Two radio buttons choose whether the email or the
 * phone username is used. Their click handlers keep at most one of them checked and style the
 * finish button. The finish click copies the matching entry from DataManager.usernames into
 * DataManager.resetUsername, where VerifyNewUsernamePresenter later reads its key. It then sends a
 * one-time code and opens UsernameRecoveryNewUsernameActivity, and one shared instance is reached
 * through Instance.
 */
using Android.App;
using Android.Content;
using Android.Widget;
using QuavaTia.Droid.App.Dialogs;
using QuavaTia.Droid.App.UsernameRecovery;
using QuavaTia.Droid.App.Utils;
using System;
using System.Collections.Generic;

namespace QuavaTia.Droid.App.UsernameRecovery
{
    public class UsernameRecoveryPresenter
    {
        public void ClickBtnResetUsernameFinish(Activity activity, Button btnResetUsernameFinish, RadioButton chkResetUserEmail, RadioButton chkResetUserPhone, TextView txtResetUserEmail, TextView txtResetUserPhone)
        {
            // The button is disabled during the selection. If several entries share a checked key
            // the last one wins, and if none matches, resetUsername keeps whatever it held before.
            btnResetUsernameFinish.Enabled = false;

            foreach (KeyValuePair<string, string> u in Common.functions.DataManager.usernames)
            {
                if (u.Key == "EMAIL" && chkResetUserEmail.Checked)
                {
                    Common.functions.DataManager.resetUsername = new KeyValuePair<string, String>("EMAIL", u.Value);
                }
                else if (u.Key == "PHONE" && chkResetUserPhone.Checked)
                {
                    Common.functions.DataManager.resetUsername = new KeyValuePair<string, String>("PHONE", u.Value);
                }
            }

            // NavigationSelectUsername is async void, so this call returns at its first await and
            // the button is enabled again before the code has been sent.
            NavigationSelectUsername(activity);

            btnResetUsernameFinish.Enabled = true;
        }

        /// <summary>
        /// The loading dialog covers the OTP request sent with the "RESET_USERNAME_1" key. The next
        /// screen is started once that request's task completes, and the dialog is closed right
        /// after.
        /// </summary>
        public static async void NavigationSelectUsername(Activity activity)
        {
            LoadingDialog.ViewDialogoLoading(activity);
            await ValidationAndroid.sendMobileOTPKeyId(activity, "RESET_USERNAME_1", false);
            Intent i = new Intent(activity, typeof(UsernameRecoveryNewUsernameActivity));
            activity.StartActivity(i);
            LoadingDialog.CloseDialogoLoading();
        }

        /// <summary>
        /// Checking email clears phone and switches the finish button to the enabled look. If
        /// neither option ends up checked, the button gets the inactive look and is disabled.
        /// Example: with phone checked, tapping email leaves only email checked and the button
        /// enabled.
        /// </summary>
        public void ClickEmailCheckBox(Activity activity, RadioButton chkEmail, RadioButton chkPhone, Button btnResetUsernameFinish)
        {
            if (chkEmail.Checked)
            {
                chkPhone.Checked = false;

                btnResetUsernameFinish.Background =
                    activity.Resources.GetDrawable(Resource.Drawable.bg_enabled);
                btnResetUsernameFinish.SetTextColor(
                    activity.Resources.GetColor(Resource.Color.btn_next_text_hover));
                btnResetUsernameFinish.Enabled = true;
            }

            if (!chkPhone.Checked && !chkEmail.Checked)
            {
                btnResetUsernameFinish.Background =
                    activity.Resources.GetDrawable(Resource.Drawable.spinner_bg_blue);
                btnResetUsernameFinish.SetTextColor(
                    activity.Resources.GetColor(Resource.Color.btn_next_text_nohover));
                btnResetUsernameFinish.Enabled = false;
            }
        }

        /// <summary>
        /// Mirror of ClickEmailCheckBox for the phone option, clearing email when phone is checked.
        /// </summary>
        public void ClickPhoneCheckBox(Activity activity, RadioButton chkEmail, RadioButton chkPhone, Button btnResetUsernameFinish)
        {
            if (chkPhone.Checked)
            {
                chkEmail.Checked = false;

                btnResetUsernameFinish.Background =
                    activity.Resources.GetDrawable(Resource.Drawable.bg_enabled);
                btnResetUsernameFinish.SetTextColor(
                    activity.Resources.GetColor(Resource.Color.btn_next_text_hover));

                btnResetUsernameFinish.Enabled = true;
            }

            if (!chkPhone.Checked && !chkEmail.Checked)
            {
                btnResetUsernameFinish.Background =
                    activity.Resources.GetDrawable(Resource.Drawable.spinner_bg_blue);
                btnResetUsernameFinish.SetTextColor(
                    activity.Resources.GetColor(Resource.Color.btn_next_text_nohover));

                btnResetUsernameFinish.Enabled = false;
            }
        }

        private static UsernameRecoveryPresenter instance = null;
        /// <summary>
        /// Created on first access and reused afterwards.
        /// </summary>
        public static UsernameRecoveryPresenter Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new UsernameRecoveryPresenter();
                }
                return instance;
            }
        }
    }
}
