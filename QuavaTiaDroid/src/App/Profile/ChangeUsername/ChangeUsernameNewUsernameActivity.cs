/*
 * Lets the user type a new username, either an email or a phone number, with a country-prefix list
 * shown for phones. OnCreate finds the views, fills the prefix spinner, wires the presenter's Next
 * and text-change handlers, and finally calls SetTextActivity. That call reads
 * DataManager.resetUsername, which must already be set before this screen opens, and adapts the
 * title, hint, keyboard and spinner visibility.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Common.functions;
using Common_Android.CrossSectionalComponents.CrossComponents;
using QuavaTia.Droid.Modules.Core;
using FR.Ganfra.Materialspinner;
using Google.Android.Material.TextField;

namespace QuavaTia.Droid.App.Profile.ChangeUsername
{
	[Activity(ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize, Theme = "@style/ThemeNoToolbar", ScreenOrientation = ScreenOrientation.Portrait)]
	public class ChangeUsernameNewUsernameActivity : BaseActivity
	{

		Button btnChangeUsernameFinish;
		EditText txtChangeUsernameNewUsername;
		LinearLayout llBtnBack;
		TextInputLayout tilChangeNewUsername;
		TextView lblNameActivity, lblChangeNewUsername;
		MaterialSpinner phoneidentificationspinner;
		public override int ProvideLayoutId()
		{
			return Resource.Layout.changeusername_newuser_activity;
		}

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			SetContentView(ProvideLayoutId());

			btnChangeUsernameFinish = FindViewById<Button>(Resource.Id.btn_changeusername_newuser_next);
			txtChangeUsernameNewUsername = FindViewById<EditText>(Resource.Id.txt_changeusername_newuser_username);
			llBtnBack = FindViewById<LinearLayout>(Resource.Id.ll_toolbar_btnBack);
			tilChangeNewUsername = FindViewById<TextInputLayout>(Resource.Id.til_changeusername_newuser_username);
			lblNameActivity = FindViewById<TextView>(Resource.Id.lbl_toolbar_title);
			lblChangeNewUsername = FindViewById<TextView>(Resource.Id.lbl_changeusername_newuser_title);
			phoneidentificationspinner = FindViewById<MaterialSpinner>(Resource.Id.phoneidentificationspinner);
			// The spinner is filled before SetTextActivity runs, so that call finds a populated
			// spinner whether it shows or hides it.
			LoadPhoneIdentificationSpinner(phoneidentificationspinner);
			btnChangeUsernameFinish.Click += (a, b) =>
			{
				ChangeUsernameNewUsernamePresenter.Instance.ClickEnterUsernameNext(this, txtChangeUsernameNewUsername, btnChangeUsernameFinish, phoneidentificationspinner);
			};
			txtChangeUsernameNewUsername.TextChanged += (a, b) =>
			{
				ChangeUsernameNewUsernamePresenter.Instance.TextChangeEditText(this, txtChangeUsernameNewUsername, btnChangeUsernameFinish, tilChangeNewUsername);
			};
			llBtnBack.Visibility = Android.Views.ViewStates.Visible;
			llBtnBack.Click += (a, b) =>
			{
				Finish();
			};
			lblNameActivity.Text = Resources.GetString(Resource.String.modifydata_activity);
			// This runs last, after every view lookup, so the presenter can restyle views that are
			// already bound.
			ChangeUsernameNewUsernamePresenter.Instance.SetTextActivity(this, lblChangeNewUsername,tilChangeNewUsername, txtChangeUsernameNewUsername, phoneidentificationspinner);
		}

		private void LoadPhoneIdentificationSpinner(MaterialSpinner Spinner)
		{
			// Composemobileprefix later splits the selected item on a comma, so each entry in this
			// array must contain one.
			var adapter = ArrayAdapter.CreateFromResource(this, Resource.Array.phone_identification_array, global::Android.Resource.Layout.SimpleSpinnerItem);
			adapter.SetDropDownViewResource(global::Android.Resource.Layout.SimpleSpinnerDropDownItem);
			Spinner.Adapter = adapter;
			Spinner.SetPaddingSafe(0, 0, 0, 0);
			// Preselects index 3, so the array needs at least four entries.
			Spinner.SetSelection(3);
		}
		/// <summary>
		/// On Done it hides the keyboard before clearing focus, returning true only for that
		/// action.
		/// </summary>
		public bool OnEditorAction(TextView v, [GeneratedEnum] ImeAction actionId, KeyEvent e){
			bool handled = false;
			if (actionId == ImeAction.Done){
				TransverseUtilitiesAndroid.Intance.HideKeyboard(this, txtChangeUsernameNewUsername);
				txtChangeUsernameNewUsername.ClearFocus();
				handled = true;
			}
			return handled;
		}

	}
}
