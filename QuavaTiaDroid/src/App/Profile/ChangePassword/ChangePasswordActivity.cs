/*
 * Runs the change-password screen: it finds its views, masks the three password fields, and hands
 * all validation and the password change to the shared ChangePasswordPresenter singleton. Each
 * text edit calls TextChanged, which passes the fields, the button and the confirm layout to the
 * presenter so it can set the button state. Each focus change calls FocusChange, which passes
 * every field, layout and the five label/icon pairs for validation messages. The button click
 * awaits the presenter's change call. The view fields must be assigned in OnCreate before any of
 * these handlers can run.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using QuavaTia.Droid.App.Presenters.PresenterActivitys;
using QuavaTia.Droid.Modules.Core;
using Google.Android.Material.TextField;

namespace QuavaTia.Droid.App.Profile.ChangePassword
{
	/// <summary>
	/// Because Orientation and ScreenSize are declared as handled changes, rotation does not
	/// recreate the activity, and the screen is locked to portrait anyway.
	/// </summary>
	[Activity(ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize, Theme = "@style/ThemeNoToolbar", ScreenOrientation = ScreenOrientation.Portrait)]
	public class ChangePasswordActivity : BaseActivity, TextView.IOnEditorActionListener
	{
		Button btnChangePassword;
		/// <summary>
		/// The three password inputs; each is paired with the TextInputLayout of the same suffix
		/// below.
		/// </summary>
		EditText txtChangePasswordAncient, txtChangePasswordNew, txtChangePasswordConfirm;
		LinearLayout llBtnBack;
		TextInputLayout tilChangePasswordAncient, tilChangePasswordNew, tilChangePasswordConfirm;
		/// <summary>
		/// The five label/icon pairs are only passed on to the presenter, which decides what they
		/// show.
		/// </summary>
		TextView lblNameActivity,txtChangePasswordCharacters, txtChangePasswordCharacters2,txtChangePasswordCharacters3,txtChangePasswordCharacters4,txtChangePasswordCharacters5;
		ImageView imgChangePasswordCharacters, imgChangePasswordCharacters2,imgChangePasswordCharacters3, imgChangePasswordCharacters4, imgChangePasswordCharacters5;
		public override int ProvideLayoutId()
		{
			return Resource.Layout.changepassword_activity;
		}

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			// The layout must be inflated before the FindViewById calls below, or each lookup
			// returns null.
			SetContentView(ProvideLayoutId());

			btnChangePassword = FindViewById<Button>(Resource.Id.btn_change_password);
			txtChangePasswordAncient = FindViewById<EditText>(Resource.Id.txt_change_password_ancient);
			txtChangePasswordNew = FindViewById<EditText>(Resource.Id.txt_change_password_new);
			txtChangePasswordConfirm = FindViewById<EditText>(Resource.Id.txt_change_password_confirm);
			llBtnBack = FindViewById<LinearLayout>(Resource.Id.ll_toolbar_btnBack);
			tilChangePasswordAncient = FindViewById<TextInputLayout>(Resource.Id.til_change_password_ancient);
			tilChangePasswordNew = FindViewById<TextInputLayout>(Resource.Id.til_change_password_new);
			tilChangePasswordConfirm = FindViewById<TextInputLayout>(Resource.Id.til_change_password_confirm);
			lblNameActivity = FindViewById<TextView>(Resource.Id.lbl_toolbar_title);
			// The toolbar back control is hidden by default in the shared toolbar, so it is made
			// visible here; it only finishes this activity.
			llBtnBack.Visibility = Android.Views.ViewStates.Visible;
			llBtnBack.Click += (a, b) =>
			{
				Finish();
			};
			lblNameActivity.Text = "Cambiar contraseña";

			txtChangePasswordCharacters = FindViewById<TextView>(Resource.Id.txt_change_password_characters);
			txtChangePasswordCharacters2= FindViewById<TextView>(Resource.Id.txt_change_password_characters2);
			txtChangePasswordCharacters3= FindViewById<TextView>(Resource.Id.txt_change_password_characters3);
			txtChangePasswordCharacters4= FindViewById<TextView>(Resource.Id.txt_change_password_characters4);
			txtChangePasswordCharacters5= FindViewById<TextView>(Resource.Id.txt_change_password_characters5);

			imgChangePasswordCharacters = FindViewById<ImageView>(Resource.Id.img_special_chars);
			imgChangePasswordCharacters2 = FindViewById<ImageView>(Resource.Id.img_special_chars2);
			imgChangePasswordCharacters3 = FindViewById<ImageView>(Resource.Id.img_special_chars3);
			imgChangePasswordCharacters4 = FindViewById<ImageView>(Resource.Id.img_special_chars4);
			imgChangePasswordCharacters5 = FindViewById<ImageView>(Resource.Id.img_special_chars5);

			// The masking is set in code, so all three fields hide their text whatever the layout
			// declares.
			txtChangePasswordAncient.InputType = InputTypes.ClassText | InputTypes.TextVariationPassword;
			txtChangePasswordNew.InputType = InputTypes.ClassText | InputTypes.TextVariationPassword;
			txtChangePasswordConfirm.InputType = InputTypes.ClassText | InputTypes.TextVariationPassword;

			// Only the first two fields and the first field's layout are passed; the confirm field
			// is not part of this call.
			btnChangePassword.Click += async (a, b) =>
			{
				await Presenters.PresenterActivitys.ChangePasswordPresenter.Intance.ClickBtnChangePasswordFinish(this, btnChangePassword, txtChangePasswordAncient, txtChangePasswordNew, tilChangePasswordAncient);
			};

			// New and Confirm each get two subscriptions here, so one edit in either field calls
			// TextChanged twice.
			txtChangePasswordAncient.TextChanged += (a, b) => TextChanged(); 
			txtChangePasswordNew.TextChanged += (a, b) => TextChanged();
			txtChangePasswordConfirm.TextChanged += (a, b) => TextChanged();
			txtChangePasswordNew.TextChanged += (a, b) => TextChanged();
            txtChangePasswordConfirm.TextChanged += (a, b) => TextChanged();
            // FocusChange fires both when a field gains focus and when it loses it, so validation
            // runs on entering and on leaving each field.
            txtChangePasswordAncient.FocusChange += (a,b) => FocusChange();
            txtChangePasswordNew.FocusChange += (a,b) => FocusChange();
			txtChangePasswordConfirm.FocusChange += (a,b) => FocusChange();

		}
		/// <summary>
		/// On the keyboard's Done action it clears focus from the confirm field and hides the
		/// keyboard, returning true to consume the action; any other action returns false and keeps
		/// its default handling.
		/// </summary>
		public bool OnEditorAction(TextView v, [GeneratedEnum] ImeAction actionId, KeyEvent e)
		{
			bool handled = false;
			if (actionId == ImeAction.Done){
				txtChangePasswordConfirm.ClearFocus();
				Common_Android.CrossSectionalComponents.CrossComponents.TransverseUtilitiesAndroid.Intance.HideKeyboard(this, txtChangePasswordConfirm);
				handled = true;
			}
			return handled;
		}
		private void FocusChange()
		{
			Presenters.PresenterActivitys.ChangePasswordPresenter.Intance.EditTextMessageValidation(this, txtChangePasswordAncient, tilChangePasswordAncient, txtChangePasswordNew, tilChangePasswordNew, txtChangePasswordConfirm, 
			                      tilChangePasswordConfirm, txtChangePasswordCharacters, txtChangePasswordCharacters2,txtChangePasswordCharacters3,txtChangePasswordCharacters4, txtChangePasswordCharacters5, imgChangePasswordCharacters, imgChangePasswordCharacters2,imgChangePasswordCharacters3, imgChangePasswordCharacters4, imgChangePasswordCharacters5);
		}
		
		private void TextChanged()
		{
			Presenters.PresenterActivitys.ChangePasswordPresenter.Intance.TextChangeEditText(this,  txtChangePasswordAncient, txtChangePasswordNew, txtChangePasswordConfirm, btnChangePassword, tilChangePasswordConfirm);
		}

	}
}
