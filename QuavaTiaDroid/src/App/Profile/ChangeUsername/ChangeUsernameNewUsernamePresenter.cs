/*
 * Drives the new-username screen through one lazily created instance that keeps no view state;
 * each call receives the views it needs. Whether DataManager.resetUsername.Key equals "EMAIL"
 * picks email or phone handling for the texts, the keyboard, the validation and the error message.
 * On Next, a phone number typed without a leading "+" gets the prefix from the spinner. The result
 * goes into DataManager.NewUsername before navigation to the confirmation step.
 */
using System;
using Android.App;
using Android.Widget;
using Common.functions;
using Common_Android.CrossSectionalComponents.CrossComponents;
using QuavaTia.Droid.App.Utils;
using FR.Ganfra.Materialspinner;
using Google.Android.Material.TextField;
using static Android.Graphics.Color;
using static AndroidX.Core.Content.ContextCompat;

namespace QuavaTia.Droid.App.Profile.ChangeUsername
{
	public class ChangeUsernameNewUsernamePresenter
	{
		private static ChangeUsernameNewUsernamePresenter instance;

		/// <summary>
		/// The instance is built on first access and reused, so every screen that calls it shares
		/// one object.
		/// </summary>
		public static ChangeUsernameNewUsernamePresenter Instance
		{
			get
			{
				if (instance == null)
				{
 					instance = new ChangeUsernameNewUsernamePresenter();
				}
				return instance;
			}

		}
		/// <summary>
		/// The selected item is split on commas, and only the second piece is kept, with its
		/// parentheses removed. For example, an item "X,(+57)" and the number "3001234567" give
		/// "+573001234567"; surrounding spaces are trimmed from the joined result. An item without
		/// a comma makes prefixes[1] throw.
		/// </summary>
		private string Composemobileprefix(MaterialSpinner phoneidentificationspinner,string phonenumber)
		{
			string total      = "";
			string prefix     = phoneidentificationspinner.SelectedItem.ToString();
			string[] prefixes = prefix.Split(",");
			string newprefix  = prefixes[1];
			newprefix         = newprefix.Replace("(","");
			newprefix         = newprefix.Replace(")","");
			total             = newprefix + phonenumber;
			return             total.Trim();
		}
		public void ClickEnterUsernameNext(Activity activity, EditText txtModifyUsernameNewUsername,
										   Button btnResetPasswordFinish, MaterialSpinner phoneidentificationspinner)
		{
			string mobileprefix = txtModifyUsernameNewUsername.Text;
			// Any key other than "EMAIL" is treated as a phone, and a number already starting with
			// "+" is kept as typed.
			if (DataManager.resetUsername.Key !="EMAIL" && !mobileprefix.StartsWith("+")){
				mobileprefix = Composemobileprefix(phoneidentificationspinner, txtModifyUsernameNewUsername.Text);
			}
			// The button is disabled only for the synchronous navigation call and enabled again as
			// soon as it returns.
			btnResetPasswordFinish.Enabled = false;
			DataManager.NewUsername = mobileprefix;
			ValidationAndroid.NavegationConfirmResetUsername(activity);
			btnResetPasswordFinish.Enabled = true;
		}

		/// <summary>
		/// Adapts the screen to the kind of username being changed (DataManager.resetUsername): the
		/// title, the hint and keyboard of the field, and the country-code list, shown for a phone only.
		/// </summary>
		public void SetTextActivity(Activity activity, TextView lblChangeNewUsername, TextInputLayout tilChangeNewUsername, EditText txtModifyUsernameNewUsername, MaterialSpinner phoneidentificationspinner)
		{
			bool isEmail = DataManager.resetUsername.Key == "EMAIL";
			lblChangeNewUsername.Text = activity.Resources.GetString(isEmail ? Resource.String.recover_username_new_username_header_email : Resource.String.recover_username_new_username_header_phone);
			tilChangeNewUsername.Hint = activity.Resources.GetString(isEmail ? Resource.String.recover_username_new_username_hint_email : Resource.String.recover_username_new_username_hint_phone);
			// A phone gets the phone keypad; an email gets the text keyboard with the email
			// variation.
			txtModifyUsernameNewUsername.InputType = isEmail ? Android.Text.InputTypes.ClassText | Android.Text.InputTypes.TextVariationEmailAddress : Android.Text.InputTypes.ClassPhone;
			phoneidentificationspinner.Visibility = isEmail ? Android.Views.ViewStates.Gone : Android.Views.ViewStates.Visible;
		}

		public void TextChangeEditText(Activity activity, EditText txtModifyUsernameNewUsername, Button btnResetPasswordFinish, TextInputLayout tilChangeNewUsername)
		{
			// Phone text is checked as typed, without the spinner prefix that Next would add.
			bool isValid = DataManager.resetUsername.Key == "EMAIL" ? TransverseUtilitiesAndroid.ValidateEmail(txtModifyUsernameNewUsername.Text) : TransverseUtilitiesAndroid.ValidatePhonesCO(txtModifyUsernameNewUsername.Text);

			// An empty field clears the error instead of showing one, while the button below still
			// follows isValid alone.
			if (!isValid && !string.IsNullOrEmpty(txtModifyUsernameNewUsername.Text))
			{
				string errorMessage = DataManager.resetUsername.Key == "EMAIL" ? "Revisa tu correo, parece que no está correcto." : "Revisa el formato del número Ej: +573001234567";

				tilChangeNewUsername.Error = errorMessage;
				tilChangeNewUsername.ErrorEnabled = true;
				tilChangeNewUsername.SetErrorTextColor(GetColorStateList(activity.ApplicationContext, Resource.Color.appColorErrorEditText));
			}
			else {
				tilChangeNewUsername.Error = "";
				tilChangeNewUsername.ErrorEnabled = false;
				// Clearing also sets the error color back to the hint color, so the next error
				// starts from a known state.
				tilChangeNewUsername.SetErrorTextColor(GetColorStateList(activity.ApplicationContext, Resource.Color.appColorTextPrimaryHint));
			}
			if (isValid)
			{
				btnResetPasswordFinish.Background = activity.Resources.GetDrawable(Resource.Drawable.btn_primary_background, null);
				btnResetPasswordFinish.SetTextColor(activity.Resources.GetColor(Resource.Color.appColorWhite));
				btnResetPasswordFinish.Enabled = true;
			}
			else
			{
				btnResetPasswordFinish.Background = activity.Resources.GetDrawable(Resource.Drawable.btn_disabled_background, null);
				btnResetPasswordFinish.SetTextColor(activity.Resources.GetColor(Resource.Color.appColorTextButtonDisable));
				btnResetPasswordFinish.Enabled = false;
			}
		}
	}
}
