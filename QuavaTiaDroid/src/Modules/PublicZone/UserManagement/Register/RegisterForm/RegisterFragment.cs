/*
 * Shows the registration form and acts as the passive view of RegisterPresenter. Each widget event
 * is forwarded to the presenter. The presenter reads values back through the Get methods and
 * answers by calling Show and Hide methods for field errors, password-rule indicators and the next
 * button state. The presenter is created in OnCreate before OnViewCreated wires the widgets,
 * because spinner setup calls it at once. Moving forward, or choosing password recovery from the
 * registered-user dialog, goes through the hosting activity as IRegisterActivityView.
 */
using System;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Content;
using Android.Text;
using Android.Text.Method;
using Android.Graphics;
using Android.Text.Style;
using FR.Ganfra.Materialspinner;
using Google.Android.Material.TextField;
using QuavaTia.Droid.Modules.Core;
using QuavaTia.Droid.Modules.Utils;

using static QuavaTia.Droid.Modules.Utils.RegisteredUserDialog;

using Fragment = AndroidX.Fragment.App.Fragment;

namespace QuavaTia.Droid.Modules.PublicZone.UserManagement.Register.RegisterForm
{
	public class RegisterFragment : BaseFragment, IRegisterFragmentView, IRegisteredUserView
	{
		/// <summary>
		/// RegisterActivity finds this fragment in the fragment manager by this tag in order to
		/// reuse it. The value must match what that lookup expects.
		/// </summary>
		public const string TAG = "RegisterDataFragment";

		/// <summary>
		/// Document opened in an external viewer by ShowProtectedDataBrowser when the
		/// data-protection label is tapped.
		/// </summary>
		private const string PROTECTED_DATA_URL = "https://www.power-utility.example/ayuda/politica-datos.pdf";

		/// <summary>
		/// Created in OnCreate. Every event handler and SetDocumentTypeSpinnerAdapter call into it,
		/// so it must exist before OnViewCreated.
		/// </summary>
		private RegisterPresenter registerPresenter;
		private TextView appBarTitle;
		private LinearLayout backLinearLayout;
		private EditText firstnameEditText;
		private EditText surnameEditText;
		private MaterialSpinner documenttypeMaterialSpinner;
		private EditText documentnumberEditText;
		private EditText emailEditText;
		private EditText cellphonenumberEditText;
		private EditText passwordEditText;
		private EditText passwordconfirmationEditText;
		private CheckBox dataprotectionCheckBox;
		private ImageView passwordLengthImageView;
		private TextView passwordLengthTextView;
		private ImageView passwordUppercaseImageView;
		private TextView passwordUppercaseTextView;
		private ImageView passwordLowercaseImageView;
		private TextView passwordLowercaseTextView;
		private ImageView passwordNumberImageView;
		private TextView passwordNumberTextView;
		private ImageView passwordSymbolImageView;
		private TextView passwordSymbolTextView;
		private TextView dataprotectionTextView;
		private Button nextButton;

        /// <summary>
        /// Created in SetUpDialogs. infoDialog is a single instance shared by several error paths,
        /// and each path sets its message before calling Show.
        /// </summary>
        private InfoDialog infoDialog;
        private RegisteredUserDialog registeredUserDialog;
        private LoadingDialog loadingDialog;

        public override int ProvideLayoutId() => Resource.Layout.FragmentRegisterForm;

		public static RegisterFragment NewInstance() => new RegisterFragment();

        public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			registerPresenter = new RegisterPresenter(this);
		}

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
			// Spinner setup runs first and calls the presenter directly, so the document-number
			// hint matches the default selection before any events are attached.
			SetDocumentTypeSpinnerAdapter();
			SetFieldsEvents();
			FixDataProtectionText();
			SetUpDialogs();
			SetTitle();
		}

		private void SetTitle()
		{
			appBarTitle.Text = GetString(Resource.String.register_data_step_appbartitle);
            // The back row is made visible for this step. Its click is wired in SetFieldsEvents.
            backLinearLayout.Visibility = ViewStates.Visible;
		}

        private void SetUpDialogs()
        {
            // Default message given to the constructor. Each error method replaces it with
            // SetMessage before showing the dialog.
            var defaultMessage = Resources.GetString(Resource.String.errorintmsgdefault);
            infoDialog = new InfoDialog(defaultMessage);
            // The fragment passes itself as IRegisteredUserView so the dialog can call back into
            // OnUpdatePasswordClicked.
            registeredUserDialog = new RegisteredUserDialog(this);
            loadingDialog = new LoadingDialog(Activity);
        }

		/// <summary>
		/// Resolves every widget used by the other methods. The password rules come as five
		/// icon-and-label pairs that ShowPasswordFieldsSuccess and ShowPasswordFieldsFailure
		/// restyle.
		/// </summary>
		public override void FindViews(View view)
		{
			appBarTitle = view.FindViewById<TextView>(Resource.Id.RegisterAppBar_TextView);
            backLinearLayout = view.FindViewById<LinearLayout>(Resource.Id.RegisterAppBar_BackLinearLayout);
			firstnameEditText = view.FindViewById<EditText>(Resource.Id.RegisterData_FirstnameEditText);
			surnameEditText = view.FindViewById<EditText>(Resource.Id.RegisterData_SurnameEditText);
			documenttypeMaterialSpinner = view.FindViewById<MaterialSpinner>(Resource.Id.RegisterData_DocumentTypeMaterialSpinner);
			documentnumberEditText = view.FindViewById<EditText>(Resource.Id.RegisterData_DocumentNumberEditText);
			emailEditText = view.FindViewById<EditText>(Resource.Id.RegisterData_EmailEditText);
			cellphonenumberEditText = view.FindViewById<EditText>(Resource.Id.RegisterData_CellphonenumberEditText);
			passwordEditText = view.FindViewById<EditText>(Resource.Id.RegisterData_PasswordEditText);
			passwordconfirmationEditText = view.FindViewById<EditText>(Resource.Id.RegisterData_PasswordConfirmationEditText);
			passwordLengthImageView = view.FindViewById<ImageView>(Resource.Id.PasswordLength_Icon);
			passwordLengthTextView = view.FindViewById<TextView>(Resource.Id.PasswordLength_Text);
			passwordUppercaseImageView= view.FindViewById<ImageView>(Resource.Id.PasswordUppercase_Icon);
			passwordUppercaseTextView = view.FindViewById<TextView>(Resource.Id.PasswordUppercase_Text);
			passwordLowercaseImageView = view.FindViewById<ImageView>(Resource.Id.PasswordLowercase_Icon);
			passwordLowercaseTextView = view.FindViewById<TextView>(Resource.Id.PasswordLowercase_Text);
			passwordNumberImageView = view.FindViewById<ImageView>(Resource.Id.PasswordNumber_Icon);
			passwordNumberTextView = view.FindViewById<TextView>(Resource.Id.PasswordNumber_Text);
			passwordSymbolImageView = view.FindViewById<ImageView>(Resource.Id.PasswordSymbol_Icon);
			passwordSymbolTextView = view.FindViewById<TextView>(Resource.Id.PasswordSymbol_Text);
			dataprotectionCheckBox = view.FindViewById<CheckBox>(Resource.Id.RegisterData_DataProtectionCheckBox);
			dataprotectionTextView = view.FindViewById<TextView>(Resource.Id.RegisterData_DataProtectionTextView);
			nextButton = view.FindViewById<Button>(Resource.Id.RegisterData_NextButton);
		}

		private void SetDocumentTypeSpinnerAdapter()
		{
			// The displayed strings from this array are what GetDocumentType returns and what
			// UpdateDocumentNumberHint matches against.
			var documentTypes = Resources.GetStringArray(Resource.Array.document_types);
			var adapter = new ArrayAdapter<string>(Context, Android.Resource.Layout.SimpleSpinnerItem, documentTypes);
			adapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
			documenttypeMaterialSpinner.Adapter = adapter;
			documenttypeMaterialSpinner.SetPaddingSafe(0, 0, 0, 0);
			// Invoked once by hand so the presenter sets up the document-number state for the
			// initially selected type.
			registerPresenter.OnDocumentTypeChanged();
		}

		private void SetFieldsEvents()
		{
            // Reuses the activity's back handling, so tapping this row on the form has the same
            // effect as the back key.
            backLinearLayout.Click += (sender, args) => Activity.OnBackPressed();
			firstnameEditText.TextChanged += (sender, args) => registerPresenter.OnFirstNameChanged();
			surnameEditText.TextChanged += (sender, args) => registerPresenter.OnSurnameChanged();
			documenttypeMaterialSpinner.ItemSelected += (sender, args) => registerPresenter.OnDocumentTypeChanged();
			documentnumberEditText.TextChanged += (sender, args) => registerPresenter.OnDocumentNumberChanged();
			emailEditText.TextChanged += (sender, args) => registerPresenter.OnEmailChanged();
			cellphonenumberEditText.TextChanged += (sender, args) => registerPresenter.OnCellphonenumberChanged();
			passwordEditText.TextChanged += (sender, args) => registerPresenter.OnPasswordChanged();
			passwordconfirmationEditText.TextChanged += (sender, args) => registerPresenter.OnPasswordConfirmationChanged();
			dataprotectionCheckBox.CheckedChange += (sender, args) => registerPresenter.OnDataProtectionChanged();
			dataprotectionTextView.Click += (sender, args) => registerPresenter.OnProtectedDataClicked();
			nextButton.Click += (sender, args) => registerPresenter.OnNextButtonClicked();
		}

		private void FixDataProtectionText()
		{
			// The label text comes from the layout and must contain the help-link string. The span
			// covers exactly that substring: a start of 10 and a length of 8 give an end of 18.
			var preText = dataprotectionTextView.Text;
			var spannable = new SpannableStringBuilder(preText);

			var subText = GetString(Resource.String.login_step_helplink_text);
			var subTextBegin = preText.IndexOf(subText);
			var subTextEnd = subTextBegin + subText.Length;
          
            spannable.SetSpan(
                        new TextAppearanceSpan(Context, Resource.Style.BoldTextStyle), 
                        subTextBegin, 
                        subTextEnd, 
                        SpanTypes.InclusiveExclusive
                    );
            dataprotectionTextView.TextFormatted = spannable;
            // LinkMovementMethod makes link spans in the text clickable. Opening the document is
            // handled separately through the Click event sent to the presenter.
            dataprotectionTextView.MovementMethod = LinkMovementMethod.Instance;
        }

		public void UpdateDocumentNumberHint()
		{
			// Maps the selected type text to its hint resource. A type that is not in the list
			// maps to -1.
			var resourceStringId = GetDocumentType() switch
			{
				"CE" => Resource.String.register_data_step_ce_hint,
				"CC" => Resource.String.register_data_step_cc_hint,
				"NIT" => Resource.String.register_data_step_nit_hint,
				"NUIP" => Resource.String.register_data_step_nuip_hint,
				_ => -1
			};
			// The EditText sits inside an inner frame of a TextInputLayout, so the hint is set on
			// the layout two parents up. The as-cast yields null if the nesting is different.
			var layout = documentnumberEditText.Parent.Parent as TextInputLayout;
			// Generated resource ids are positive, so -1 produces an empty hint and clears the
			// hint from the previous type.
			var stringHint = resourceStringId > 0 ? GetString(resourceStringId) : "";
			layout.Hint = stringHint;
		}

		public string GetFirstName()
		{
			return firstnameEditText.Text;
		}

		public string GetSurname()
		{
			return surnameEditText.Text;
		}

		public string GetDocumentType()
		{
			// SelectedItem comes from the adapter's string array, so ToString returns the
			// displayed type text.
			return documenttypeMaterialSpinner.SelectedItem.ToString();
		}

		public string GetDocumentNumber()
		{
			return documentnumberEditText.Text;
		}

		public string GetEmail()
		{
			return emailEditText.Text;
		}

		public string GetCellphoneNumber()
		{
			return cellphonenumberEditText.Text;
		}

		public string GetPassword()
		{
			return passwordEditText.Text;
		}

		public string GetPasswordConfirmation()
		{
			return passwordconfirmationEditText.Text;
		}

		public bool GetDataProtection()
		{
			return dataprotectionCheckBox.Checked;
		}

		public void ShowNotConnectionError()
		{
            // The same InfoDialog instance is reused with a new message and the tag "InfoDialog".
            var message = Resources.GetString(Resource.String.errorintmsgnetwork);
            infoDialog.SetMessage(message);
            infoDialog.Show(Activity.SupportFragmentManager, "InfoDialog");
        }

		public void SowDefaultError()
		{
            var message = Resources.GetString(Resource.String.errorintmsgdefault);
            infoDialog.SetMessage(message);
            infoDialog.Show(Activity.SupportFragmentManager, "InfoDialog");
        }

		public void SowRegisteredError()
		{
            // The registered-user dialog offers password recovery through OnUpdatePasswordClicked.
            registeredUserDialog.Show(Activity.SupportFragmentManager, "RegisteredUserDialog");
		}

		public void SowInvalidaRequestError()
		{
            var message = Resources.GetString(Resource.String.errorintmsginvalidarequest);
            infoDialog.SetMessage(message);
            infoDialog.Show(Activity.SupportFragmentManager, "InfoDialog");
		}

		private void ShowFieldError(EditText widget, int resourceStringError)
		{
			// Looks up the resource string and passes it to the string overload.
			ShowFieldError(widget, GetString(resourceStringError));
		}

		private void ShowFieldError(EditText widget, string stringError)
		{
			// The error is set on the TextInputLayout two levels up, as with the hint. Error is
			// enabled and colored before the text is assigned.
			var layout = widget.Parent.Parent as TextInputLayout;
            layout.ErrorEnabled = true;
			layout.SetErrorTextColor(Context.GetColorStateList(Resource.Color.warningPrimary));
            layout.Error = stringError;
		}

		private void HideFieldError(EditText widget)
		{
			var layout = widget.Parent.Parent as TextInputLayout;
            // Turns the error state off and clears the text, removing the error the string
            // overload set.
            layout.ErrorEnabled = false;
            layout.Error = null;
		}

		public void ShowFirstNameError()
		{
			ShowFieldError(firstnameEditText, Resource.String.register_data_step_firstname_error);
		}


		public void HideFirstNameError()
		{
			HideFieldError(firstnameEditText);
		}

		public void ShowSurnameError()
		{
			ShowFieldError(surnameEditText, Resource.String.register_data_step_surname_error);
		}

		public void HideSurnameError()
		{
			HideFieldError(surnameEditText);
		}

		public void ShowDocumentNumberCeError()
		{
			ShowFieldError(documentnumberEditText, Resource.String.register_data_step_ce_error);
		}

		public void ShowDocumentNumberCcError()
		{
			ShowFieldError(documentnumberEditText, Resource.String.register_data_step_cc_error);
		}

		public void ShowDocumentNumberNuipError()
		{
			ShowFieldError(documentnumberEditText, Resource.String.register_data_step_nuip_error);
		}

		public void ShowDocumentNumberNitError()
		{
			ShowFieldError(documentnumberEditText, Resource.String.register_data_step_nit_error);
		}

		public void HideDocumentNumberError()
		{
			HideFieldError(documentnumberEditText);
		}

		public void ShowEmailError()
		{
			ShowFieldError(emailEditText, Resource.String.register_data_step_email_error);
		}

		public void HideEmailError()
		{
			HideFieldError(emailEditText);
		}

		public void ShowCellphoneError()
		{
			ShowFieldError(cellphonenumberEditText, Resource.String.register_data_step_cellphone_error);
		}

		public void HideCellphoneError()
		{
			HideFieldError(cellphonenumberEditText);
		}

		/// <summary>
		/// Never clears the error; HidePasswordError does that. When several rules fail with
		/// showError true, each call overwrites the message, so the last one called wins.
		/// </summary>
		public void ShowPasswordError(bool showError, string errorMessage)
		{
			if (showError)
			{
				ShowFieldError(passwordEditText, errorMessage);
			}
		}

		public void HidePasswordError()
		{
			HideFieldError(passwordEditText);
		}

		public void ShowPasswordConfirmationError()
		{
			ShowFieldError(passwordconfirmationEditText, Resource.String.register_data_step_passwordconfirmation_error);
		}

		public void HidePasswordConfirmationError()
		{
			HideFieldError(passwordconfirmationEditText);
		}

		private void ShowPasswordFieldsSuccess(ImageView icon, TextView text)
		{
			// A rule that is met shows the check icon and a bold label. ShowPasswordFieldsFailure
			// restores the info icon and a normal label.
			icon.SetImageDrawable(Context.GetDrawable(Resource.Drawable.ic_24_check_filled_success));
			text.SetTypeface(null, TypefaceStyle.Bold);
		}

		private void ShowPasswordFieldsFailure(ImageView icon, TextView text)
		{
			icon.SetImageDrawable(Context.GetDrawable(Resource.Drawable.ic_24_info_light));
			text.SetTypeface(null, TypefaceStyle.Normal);
		}

		public void ShowPasswordLengthSuccess()
		{
			ShowPasswordFieldsSuccess(passwordLengthImageView, passwordLengthTextView);
		}

		public void ShowPasswordLengthFailure(bool showTextError)
		{
			// The indicator is always reset. The length rule text becomes the password field error
			// only when showTextError is true. The other four Failure methods follow the same
			// pattern with their own text.
			ShowPasswordFieldsFailure(passwordLengthImageView, passwordLengthTextView);
			ShowPasswordError(showTextError, GetString(Resource.String.register_data_step_password_length_text));
		}

		public void ShowPasswordUppercaseSuccess()
		{
			ShowPasswordFieldsSuccess(passwordUppercaseImageView, passwordUppercaseTextView);
		}

		public void ShowPasswordUppercaseFailure(bool showTextError)
		{
			ShowPasswordFieldsFailure(passwordUppercaseImageView, passwordUppercaseTextView);
			ShowPasswordError(showTextError, GetString(Resource.String.register_data_step_password_uppercase_text));
		}

		public void ShowPasswordLowercaseSuccess()
		{
			ShowPasswordFieldsSuccess(passwordLowercaseImageView, passwordLowercaseTextView);
		}

		public void ShowPasswordLowercaseFailure(bool showTextError)
		{
			ShowPasswordFieldsFailure(passwordLowercaseImageView, passwordLowercaseTextView);
			ShowPasswordError(showTextError, GetString(Resource.String.register_data_step_password_lowercase_text));
		}

		public void ShowPasswordNumberSuccess()
		{
			ShowPasswordFieldsSuccess(passwordNumberImageView, passwordNumberTextView);
		}

		public void ShowPasswordNumberFailure(bool showTextError)
		{
			ShowPasswordFieldsFailure(passwordNumberImageView, passwordNumberTextView);
			ShowPasswordError(showTextError, GetString(Resource.String.register_data_step_password_number_text));
		}

		public void ShowPasswordSymbolSuccess()
		{
			ShowPasswordFieldsSuccess(passwordSymbolImageView, passwordSymbolTextView);
		}

		public void ShowPasswordSymbolFailure(bool showTextError)
		{
			ShowPasswordFieldsFailure(passwordSymbolImageView, passwordSymbolTextView);
			ShowPasswordError(showTextError, GetString(Resource.String.register_data_step_password_symbol_text));
		}

		public void EnableNextButton()
		{
			// The enabled flag, background and text color change together so the button's look
			// matches whether it can be tapped. DisableNextButton sets the disabled variants.
			nextButton.Enabled = true;
			nextButton.Background = Context.GetDrawable(Resource.Drawable.btn_primary_blue);
			nextButton.SetTextColor(Context.GetColorStateList(Resource.Color.primaryBase));
		}

		public void DisableNextButton()
		{
			nextButton.Enabled = false;
			nextButton.Background = Context.GetDrawable(Resource.Drawable.btn_primary_disable);
			nextButton.SetTextColor(Context.GetColorStateList(Resource.Color.primaryDisable));
		}

		public void NavigateToNextSection()
		{
			(Activity as IRegisterActivityView).NavigateToRegisterValidation(registerPresenter.GetRegisterModel());
		}

		public bool HasConnection()
		{
			// Connectivity is read from the plugin at the moment of the call, with no caching.
			return Plugin.Connectivity.CrossConnectivity.Current.IsConnected;
		}

        public void OnUpdatePasswordClicked()
        {
            (Activity as IRegisterActivityView).NavigateToPasswordRecovery(GetDocumentType(), GetDocumentNumber());
			registeredUserDialog.Dismiss();
        }

		public void ShowLoadingDialog()
		{
			// Thin wrappers over LoadingDialog, which was created with the hosting activity in
			// SetUpDialogs.
			loadingDialog.ShowDialog();
		}

		public void HideLoadingDialog()
		{
			loadingDialog.HideDialog();
		}

		public void ShowProtectedDataBrowser()
		{
            var uri = Android.Net.Uri.Parse(PROTECTED_DATA_URL);
			Intent intent = new Intent(Intent.ActionView);
			intent.SetData(uri);

			// ResolveActivity returns null when no installed app can view the URI. In that case
			// nothing happens and StartActivity is not called.
			if (intent.ResolveActivity(Activity.PackageManager) != null)
			{
				Activity.StartActivity(intent);
			}
		}
	}
}
