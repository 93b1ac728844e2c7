/*
 * Handles the screen where the user picks which username to change, the email or the phone. The
 * two radio handlers uncheck the other option and enable or disable the finish button. On finish,
 * the entry in DataManager.usernames whose key matches the checked option is copied to
 * DataManager.resetUsername. ChangeUsernameNewUsernameActivity, which depends on that value, is
 * then started.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Widget;
using Common.functions;
using QuavaTia.Droid.App.Dialogs;

namespace QuavaTia.Droid.App.Profile.ChangeUsername
{
	public class ChangeUsernamePresenter
	{
		private static ChangeUsernamePresenter instance;

		public static ChangeUsernamePresenter Instance
		{
			get
			{
				if (instance == null)
				{
 					instance = new ChangeUsernamePresenter();
				}
				return instance;
			}

		}
		public void ClickBtnResetUsernameFinish(Activity activity, Button btnResetUsernameFinish, RadioButton chkResetUserEmail, RadioButton chkResetUserPhone , TextView txtResetUserEmail, TextView txtResetUserPhone)
		{
			// The loading dialog is closed as soon as StartActivity returns, and that call only
			// queues the launch.
			LoadingDialog.ViewDialogoLoading(activity);
			btnResetUsernameFinish.Enabled = false;
			// When several entries match the checked option, the last one wins; when none matches,
			// resetUsername keeps whatever value it held before.
			foreach (KeyValuePair<string, string> item in DataManager.usernames)
			{
				if (item.Key == "EMAIL" && chkResetUserEmail.Checked)
				{
					DataManager.resetUsername = new KeyValuePair<string, string>("EMAIL",
						item.Value);
				}
				else if (item.Key == "PHONE" && chkResetUserPhone.Checked)
				{
					DataManager.resetUsername = new KeyValuePair<string, string>("PHONE",
						item.Value);
				}
			}
			var Intent = new Intent(activity, typeof(ChangeUsernameNewUsernameActivity));
			activity.StartActivity(Intent);
			btnResetUsernameFinish.Enabled = true;
			LoadingDialog.CloseDialogoLoading();
		}

		/// <summary>
		/// The exclusion between the two radios is done here by hand. Checking email unchecks phone
		/// and enables the button, and the button is disabled only when both end up unchecked.
		/// </summary>
		public void ClickEmailCheckBox(Activity activity, RadioButton chkEmail, RadioButton chkPhone, Button btnResetUsernameFinish)
		{
			if (chkEmail.Checked)
			{
				chkPhone.Checked = false;
				btnResetUsernameFinish.Background = activity.Resources.GetDrawable(Resource.Drawable.btn_primary_background, null);
				btnResetUsernameFinish.SetTextColor(activity.Resources.GetColor(Resource.Color.appColorWhite));
				btnResetUsernameFinish.Enabled = true;
			}
			if (!chkPhone.Checked && !chkEmail.Checked)
			{
				btnResetUsernameFinish.Background = activity.Resources.GetDrawable(Resource.Drawable.btn_disabled_background, null);
				btnResetUsernameFinish.SetTextColor(activity.Resources.GetColor(Resource.Color.appColorTextButtonDisable));
				btnResetUsernameFinish.Enabled = false;
			}
		}

		/// <summary>
		/// Mirror of ClickEmailCheckBox with the roles swapped: a checked phone unchecks email and
		/// enables the button.
		/// </summary>
		public void ClickPhoneCheckBox(Activity activity, RadioButton chkEmail, RadioButton chkPhone, Button btnResetUsernameFinish)
		{
			if (chkPhone.Checked)
			{
				chkEmail.Checked = false;
				btnResetUsernameFinish.Background = activity.Resources.GetDrawable(Resource.Drawable.btn_primary_background, null);
				btnResetUsernameFinish.SetTextColor(activity.Resources.GetColor(Resource.Color.appColorWhite));
				btnResetUsernameFinish.Enabled = true;
			}
			if (!chkPhone.Checked && !chkEmail.Checked)
			{
				btnResetUsernameFinish.Background = activity.Resources.GetDrawable(Resource.Drawable.btn_disabled_background, null);
				btnResetUsernameFinish.SetTextColor(activity.Resources.GetColor(Resource.Color.appColorTextButtonDisable));
				btnResetUsernameFinish.Enabled = false;
			}
		}
	}
}
