/*
 * Drives the second step of password recovery, where the user enters a verification code, a new
 * password and its confirmation. NewInstance stores an email and a document number in Arguments.
 * OnViewCreated copies them into fields before asking the presenter to set up the title, so the
 * presenter can read them through GetUserEmail and GetDocumentNumber. Each text change and button
 * click goes to the presenter. The presenter calls back to tick or untick the five password rule
 * rows, show or hide field errors, toggle the next button and show dialogs. UpdateUserSuccess
 * passes the document number and the new password to SaveUserSession, then asks the host activity
 * to validate the session.
 */
using System;
using System.Text;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using Autofac;
using AndroidX.AppCompat.App;
using AndroidX.Core.Content;
using Google.Android.Material.TextField;
using Common.functions;
using Data.models.Response.User.Retrieve;
using QuavaTia.Droid.Modules.Core;
using QuavaTia.Droid.Modules.Utils;
using Plugin.Connectivity;

namespace QuavaTia.Droid.Modules.PublicZone.UserManagement.PasswordRecovery.RecoveryPasswordValidation
{
    public class RecoveryPasswordValidationFragment : BaseFragment, PIasswordRecoveryValidationView
    {
        public const string TAG = "RecoveryPasswordValidationFragment";
        /// <summary>
        /// These keys are private, so NewInstance is the only way to fill them. GetExtraData reads
        /// the same keys back.
        /// </summary>
        private const string EMAIL_EXTRA = "EMAIL_EXTRA";
        private const string DOCUMENT_NUMBER_EXTRA = "DOCUMENT_NUMBER_EXTRA";

        private PasswordRecoveryValidationPresenter presenter;
        private LoadingDialog loadingDialog;
        private InfoDialog infoDialog;

        /// <summary>
        /// Copied from Arguments once in OnViewCreated and read by the presenter through
        /// GetUserEmail and GetDocumentNumber.
        /// </summary>
        private string userEmail;
        private string userDocumentNumber;

        private TextView appBarTitle;
        private LinearLayout backLinearLayout;
        private TextView descriptionEmailTextView;
        private TextInputLayout verificationCodeTextInputLayout;
        private EditText verificationCodeEditText;
        private Button resendCodeButton;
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
        private EditText passwordEditText;
        private EditText passwordConfirmationEditText;
        private Button nextButton;

        public static RecoveryPasswordValidationFragment NewInstance(string email, string documentNumber)
        {
            // The values travel in a Bundle set as Arguments, which Android keeps when it
            // recreates the fragment, rather than in plain instance fields.
            var bundle = new Android.OS.Bundle();
            bundle.PutString(EMAIL_EXTRA, email);
            bundle.PutString(DOCUMENT_NUMBER_EXTRA, documentNumber);

            var fragment = new RecoveryPasswordValidationFragment
            {
                Arguments = bundle
            };
            return fragment;
        }

        public override int ProvideLayoutId()
        {
            return Resource.Layout.fragment_recovery_password_validation;
        }

        public override void OnViewCreated(View view, Android.OS.Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            // Created before SetFieldEvents; the handlers read the presenter field when they fire.
            presenter = new PasswordRecoveryValidationPresenter(this);
            SetUpToolbar();
            SetFieldEvents();
            SetUpDialogs();
            // Must come before presenter.SetUpTitle, because ShowInstructionWithEmail reads
            // userEmail, which stays null until GetExtraData has run.
            GetExtraData();
            presenter.SetUpTitle();
        }

        #region General Functions
        private void SetUpToolbar()
        {
            appBarTitle.Text = GetString(Resource.String.title_password_change);
            backLinearLayout.Visibility = ViewStates.Visible;
        }

        private void SetUpDialogs()
        {
            loadingDialog = new LoadingDialog(Activity);
            // SetMessage in each error method replaces this initial text, so one dialog instance
            // serves all three errors.
            var errorMessage = Resources.GetString(Resource.String.connection_error_message_description);
            infoDialog = new InfoDialog(errorMessage);
        }

        private void SetFieldEvents()
        {
            backLinearLayout.Click += delegate
            {
                Activity.OnBackPressed();
            };
            resendCodeButton.Click += delegate
            {
                presenter.OnResendCodeButtonClicked();
            };
            nextButton.Click += delegate
            {
                presenter.OnNextButtonClicked();
            };
            // These handlers fire on every keystroke and also when text is set from code, so the
            // presenter is notified after each single-character change.
            passwordEditText.TextChanged += (sender, e) =>
            {
                presenter.OnPasswordChanged();
            };
            passwordConfirmationEditText.TextChanged += (sender, e) =>
            {
                presenter.OnPasswordConfirmationChanged();
            };
            verificationCodeEditText.TextChanged += (sender, e) =>
            {
                presenter.OnVerificationCodeChanged();
            };
        }

        public string GetUserEmail()
        {
            return userEmail;
        }
        public void ShowInstructionWithoutEmail()
        {
            descriptionEmailTextView.Text = GetString(Resource.String.label_instruction_truncated_description);
        }

        public void ShowInstructionWithEmail()
        {
            // The email follows the label directly in parentheses, with no space in between. A
            // null email leaves an empty "()" after the label.
            descriptionEmailTextView.Text = GetString(Resource.String.label_instruction_truncated_description) + "(" + userEmail + ")";
        }
        #endregion

        #region View
        private void GetExtraData()
        {
            // Requires Arguments to be set; it always is when the fragment comes from NewInstance.
            userEmail = Arguments.GetString(EMAIL_EXTRA);
            userDocumentNumber = Arguments.GetString(DOCUMENT_NUMBER_EXTRA);
        }

        public override void FindViews(View view)
        {
            appBarTitle = view.FindViewById<TextView>(Resource.Id.appBarTitle);
            backLinearLayout = view.FindViewById<LinearLayout>(Resource.Id.backLinearLayout);
            passwordLengthImageView = view.FindViewById<ImageView>(Resource.Id.passwordLengthImageView);
            passwordLengthTextView = view.FindViewById<TextView>(Resource.Id.passwordLengthTextView);
            passwordUppercaseImageView = view.FindViewById<ImageView>(Resource.Id.passwordUppercaseImageView);
            passwordUppercaseTextView = view.FindViewById<TextView>(Resource.Id.passwordUppercaseTextView);
            passwordLowercaseImageView = view.FindViewById<ImageView>(Resource.Id.passwordLowercaseImageView);
            passwordLowercaseTextView = view.FindViewById<TextView>(Resource.Id.passwordLowercaseTextView);
            passwordNumberImageView = view.FindViewById<ImageView>(Resource.Id.passwordNumberImageView);
            passwordNumberTextView = view.FindViewById<TextView>(Resource.Id.passwordNumberTextView);
            passwordSymbolImageView = view.FindViewById<ImageView>(Resource.Id.passwordSymbolImageView);
            passwordSymbolTextView = view.FindViewById<TextView>(Resource.Id.passwordSymbolTextView);
            descriptionEmailTextView = view.FindViewById<TextView>(Resource.Id.descriptionEmailTextView);
            verificationCodeTextInputLayout = view.FindViewById<TextInputLayout>(Resource.Id.verificationCodeTextInputLayout);
            verificationCodeEditText = view.FindViewById<EditText>(Resource.Id.verificationCodeEditText);
            resendCodeButton = view.FindViewById<Button>(Resource.Id.resendCodeButton);
            passwordEditText = view.FindViewById<EditText>(Resource.Id.passwordEditText);
            passwordConfirmationEditText = view.FindViewById<EditText>(Resource.Id.passwordConfirmationEditText);
            nextButton = view.FindViewById<Button>(Resource.Id.nextButton);

        }


        /// <summary>
        /// Resolves the string resource id and delegates to the string overload.
        /// </summary>
        private void ShowFieldError(EditText widget, int resourceStringError)
        {
            ShowFieldError(widget, GetString(resourceStringError));
        }

        private void ShowFieldError(EditText widget, string stringError)
        {
            // Expects a TextInputLayout two levels above the EditText; otherwise the cast gives
            // null and the next line throws.
            TextInputLayout parentLayout = widget.Parent.Parent as TextInputLayout;
            parentLayout.ErrorEnabled = true;
            parentLayout.SetErrorTextColor(Context.GetColorStateList(Resource.Color.error_color));
            parentLayout.Error = stringError;
        }

        private void HideFieldError(EditText widget)
        {
            TextInputLayout parentLayout = widget.Parent.Parent as TextInputLayout;
            parentLayout.ErrorEnabled = false;
            parentLayout.Error = null;
        }

        public string GetVerificationCode()
        {
            return verificationCodeEditText.Text;
        }

        public string GetPassword()
        {
            return passwordEditText.Text;
        }

        public string GetPasswordConfirmation()
        {
            return passwordConfirmationEditText.Text;
        }

        public void EnableNextButton()
        {
            nextButton.Enabled = true;
            nextButton.Background = Context.GetDrawable(Resource.Drawable.button_green);
            nextButton.SetTextColor(Context.GetColorStateList(Resource.Color.action_button_text));
        }

        public void DisableNextButton()
        {
            nextButton.Enabled = false;
            nextButton.Background = Context.GetDrawable(Resource.Drawable.button_green_disabled);
            nextButton.SetTextColor(Context.GetColorStateList(Resource.Color.action_button_text_disabled));
        }

        /// <summary>
        /// Only ever sets an error: passing false leaves any current message in place, and
        /// HidePasswordError must clear it. All five rule failures write into this one slot, so the
        /// last failing rule called with true decides the text shown.
        /// </summary>
        public void ShowPasswordError(bool showTextError, string errorMessage)
        {
            if (showTextError) { ShowFieldError(passwordEditText, errorMessage); }
        }

        public void HidePasswordError()
        {
            HideFieldError(passwordEditText);
        }

        /// <summary>
        /// A met rule shows the tick icon with bold text, and an unmet rule shows the no-tick icon
        /// with normal weight. The ImageView and TextView passed in must be a pair from the same
        /// row.
        /// </summary>
        private void ShowPasswordFieldsSuccess(ImageView icon, TextView text)
        {
            icon.SetImageDrawable(Context.GetDrawable(Resource.Drawable.ic_tick));
            text.SetTypeface(null, TypefaceStyle.Bold);
        }

        private void ShowPasswordFieldsFailure(ImageView icon, TextView text)
        {
            icon.SetImageDrawable(Context.GetDrawable(Resource.Drawable.ic_no_tick));
            text.SetTypeface(null, TypefaceStyle.Normal);
        }

        public void ShowPasswordLengthSuccess()
        {
            ShowPasswordFieldsSuccess(passwordLengthImageView, passwordLengthTextView);
        }

        /// <summary>
        /// The row is set to unmet on every call, but the message under the password field is added
        /// only when showTextError is true. For example, ShowPasswordLengthFailure(false) unticks
        /// the length row and leaves the field error as it was.
        /// </summary>
        public void ShowPasswordLengthFailure(bool showTextError)
        {
            ShowPasswordFieldsFailure(passwordLengthImageView, passwordLengthTextView);
            ShowPasswordError(showTextError, GetString(Resource.String.instruction_password_caracters));

        }

        public void ShowPasswordUppercaseSuccess()
        {
            ShowPasswordFieldsSuccess(passwordUppercaseImageView, passwordUppercaseTextView);
        }

        public void ShowPasswordUppercaseFailure(bool showTextError)
        {
            ShowPasswordFieldsFailure(passwordUppercaseImageView, passwordUppercaseTextView);
            ShowPasswordError(showTextError, GetString(Resource.String.instruction_password_uppercase));
        }

        public void ShowPasswordLowercaseSuccess()
        {
            ShowPasswordFieldsSuccess(passwordLowercaseImageView, passwordLowercaseTextView);
        }

        public void ShowPasswordLowercaseFailure(bool showTextError)
        {
            ShowPasswordFieldsFailure(passwordLowercaseImageView, passwordLowercaseTextView);
            ShowPasswordError(showTextError, GetString(Resource.String.instruction_password_lowercase));

        }

        public void ShowPasswordNumberSuccess()
        {
            ShowPasswordFieldsSuccess(passwordNumberImageView, passwordNumberTextView);

        }

        public void ShowPasswordNumberFailure(bool showTextError)
        {
            ShowPasswordFieldsFailure(passwordNumberImageView, passwordNumberTextView);
            ShowPasswordError(showTextError, GetString(Resource.String.instruction_password_number));
        }

        public void ShowPasswordSymbolSuccess()
        {
            ShowPasswordFieldsSuccess(passwordSymbolImageView, passwordSymbolTextView);
        }

        public void ShowPasswordSymbolFailure(bool showTextError)
        {
            ShowPasswordFieldsFailure(passwordSymbolImageView, passwordSymbolTextView);
            ShowPasswordError(showTextError, GetString(Resource.String.instruction_password_special_character));
        }

        /// <summary>
        /// Comes from Arguments, not from any input on this screen; UpdateUserSuccess passes it to
        /// SaveUserSession.
        /// </summary>
        public string GetDocumentNumber()
        {
            return userDocumentNumber;
        }

        /// <summary>
        /// Reads the connectivity plugin's state at the moment of the call.
        /// </summary>
        public bool HasConnection()
        {
            return CrossConnectivity.Current.IsConnected;
        }

        public void ShowConnectionError()
        {
            string errorMessage = Resources.GetString(Resource.String.connection_error_message_description);
            infoDialog.SetMessage(errorMessage);
            infoDialog.Show(Activity.SupportFragmentManager, "InfoDialog");
        }

        public void ShowDefaultError()
        {
            string errorMessage = Resources.GetString(Resource.String.unexpected_error_error_message_description);
            infoDialog.SetMessage(errorMessage);
            infoDialog.Show(Activity.SupportFragmentManager, "InfoDialog");
        }

        public void ShowInvalidData()
        {
            string errorMessage = Resources.GetString(Resource.String.data_error_error_message_description);
            infoDialog.SetMessage(errorMessage);
            infoDialog.Show(Activity.SupportFragmentManager, "InfoDialog");
        }

        public void ShowLoadingDialog()
        {
            loadingDialog.ShowDialog();
        }

        public void HideLoadingDialog()
        {
            loadingDialog.HideDialog();
        }

        public void HidePasswordConfirmationError()
        {
            HideFieldError(passwordConfirmationEditText);
        }

        /// <summary>
        /// Uses the same two-level TextInputLayout lookup as the password field, with a fixed
        /// mismatch message.
        /// </summary>
        public void ShowPasswordConfirmationError()
        {
            ShowFieldError(passwordConfirmationEditText, Resource.String.supporting_label_password_not_match);
        }

        /// <summary>
        /// The code field works directly on its own layout reference instead of going through
        /// ShowFieldError, and resolves its color through ContextCompat with the application
        /// context.
        /// </summary>
        public void ShowCodeError()
        {
            verificationCodeTextInputLayout.Error = Resources.GetString(Resource.String.supporting_label_password_change_code_invalid);
            verificationCodeTextInputLayout.ErrorEnabled = true;
            verificationCodeTextInputLayout.SetErrorTextColor(AndroidX.Core.Content.ContextCompat.GetColorStateList(Activity.ApplicationContext, Resource.Color.error_color));
        }

        public void HideCodeError()
        {
            // Clears the error with an empty string rather than null and switches the error color
            // to the disabled button text color. ShowCodeError sets the error color again each
            // time, so the next error still shows in the error color.
            verificationCodeTextInputLayout.Error = string.Empty;
            verificationCodeTextInputLayout.ErrorEnabled = false;
            verificationCodeTextInputLayout.SetErrorTextColor(
                AndroidX.Core.Content.ContextCompat.GetColorStateList(Activity.ApplicationContext, Resource.Color.action_button_text_disabled));
        }

        public void UpdateUserSuccess()
        {
            // An empty profile object and an empty string go to SaveUserSession along with the
            // document number and the password currently in the field. The navigation that follows
            // requires the host activity to implement IPasswordRecoveryView.
            GetProfileBody profile = new GetProfileBody();
            ValidationUtility.SaveUserSession(GetDocumentNumber(), GetPassword(), profile, "");
            (Activity as IPasswordRecoveryView).NavigateToValidateSession();
        }

        public override void OnDestroy()
        {
            // The presenter is notified before the base class teardown runs.
            presenter.OnDestroy();
            base.OnDestroy();
        }
        #endregion
    }
}
