using Android.OS;
using Android.Views;
using Android.Widget;
using Common.functions;
using Data.models.Response.User.Retrieve;
using Google.Android.Material.TextField;
using Newtonsoft.Json;
using Plugin.Connectivity;
using QuavaTia.Droid.Modules.Core;
using QuavaTia.Droid.Modules.Utils;

namespace QuavaTia.Droid.Modules.PublicZone.UserManagement.Register.RegisterVerification
{
    /// <summary>
    /// Second registration step. It is the view for RegisterVerificationPresenter: the code sent
    /// to the e-mail of the new account activates it, and a new code can be asked for.
    /// </summary>
    public class RegisterVerificationFragment : BaseFragment, IRegisterVerificationFragmentView
    {
        /// <summary>
        /// RegisterActivity looks this fragment up by tag to show it again.
        /// </summary>
        public const string TAG = "RegisterVerificationFragment";
        private const string REGISTER_MODEL_EXTRA = "REGISTER_MODEL_EXTRA";

        private RegisterVerificationPresenter presenter;
        private LoadingDialog loadingDialog;
        private InfoDialog infoDialog;

        private RegisterModel registerModel;

        private TextView appBarTitle;
        private LinearLayout backLinearLayout;
        private TextView descriptionTextView;
        private TextInputLayout codeTextInputLayout;
        private EditText codeEditText;
        private Button resendCodeButton;
        private Button finishButton;

        /// <summary>
        /// The model goes into Arguments as JSON, so it is restored with the fragment.
        /// </summary>
        public static RegisterVerificationFragment NewInstance(RegisterModel registerModel)
        {
            var bundle = new Bundle();
            bundle.PutString(REGISTER_MODEL_EXTRA, JsonConvert.SerializeObject(registerModel));

            var fragment = new RegisterVerificationFragment
            {
                Arguments = bundle
            };
            return fragment;
        }

        public override int ProvideLayoutId()
        {
            return Resource.Layout.fragment_register_verification;
        }

        /// <summary>
        /// The model is read before the description, which names its e-mail, and the presenter
        /// exists before the handlers that call it.
        /// </summary>
        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            presenter = new RegisterVerificationPresenter(this);
            registerModel = JsonConvert.DeserializeObject<RegisterModel>(Arguments.GetString(REGISTER_MODEL_EXTRA));
            SetUpToolbar();
            SetUpDialogs();
            SetFieldEvents();
            descriptionTextView.Text = GetString(Resource.String.register_confirm_text) + " " + GetEmail();
            DisableFinishButton();
        }

        private void SetUpToolbar()
        {
            appBarTitle.Text = GetString(Resource.String.register_data_step_appbartitle);
            backLinearLayout.Visibility = ViewStates.Visible;
        }

        private void SetUpDialogs()
        {
            loadingDialog = new LoadingDialog(Activity);
            // Every error method sets its own message before showing the dialog.
            infoDialog = new InfoDialog(Resources.GetString(Resource.String.errorintmsgdefault));
        }

        private void SetFieldEvents()
        {
            // Back follows the activity, which returns from this step to the form.
            backLinearLayout.Click += (sender, args) => Activity.OnBackPressed();
            codeEditText.TextChanged += (sender, args) => presenter.OnVerificationCodeChanged();
            resendCodeButton.Click += (sender, args) => presenter.OnResendCodeButtonClicked();
            finishButton.Click += (sender, args) => presenter.OnFinishButtonClicked();
        }

        public override void FindViews(View view)
        {
            appBarTitle = view.FindViewById<TextView>(Resource.Id.RegisterAppBar_TextView);
            backLinearLayout = view.FindViewById<LinearLayout>(Resource.Id.RegisterAppBar_BackLinearLayout);
            descriptionTextView = view.FindViewById<TextView>(Resource.Id.register_verification_text);
            codeTextInputLayout = view.FindViewById<TextInputLayout>(Resource.Id.registerCodeTextInputLayout);
            codeEditText = view.FindViewById<EditText>(Resource.Id.register_verification_code);
            resendCodeButton = view.FindViewById<Button>(Resource.Id.register_resend_code);
            finishButton = view.FindViewById<Button>(Resource.Id.RegisterVerification_FinishButton);
        }

        #region IRegisterVerificationFragmentView

        public void ShowLoadingDialog()
        {
            loadingDialog.ShowDialog();
        }

        public void HideLoadingDialog()
        {
            loadingDialog.HideDialog();
        }

        /// <summary>
        /// Reports a network connection, not that the server answers.
        /// </summary>
        public bool HasConnection()
        {
            return CrossConnectivity.Current.IsConnected;
        }

        public string GetVerificationCode()
        {
            return codeEditText.Text;
        }

        public string GetDocumentNumber()
        {
            return registerModel.DocumentNumber;
        }

        public string GetEmail()
        {
            return registerModel.Email;
        }

        /// <summary>
        /// Enabled, background and text colour change together, as on the form step.
        /// </summary>
        public void EnableFinishButton()
        {
            finishButton.Enabled = true;
            finishButton.Background = Context.GetDrawable(Resource.Drawable.btn_primary_blue);
            finishButton.SetTextColor(Context.GetColorStateList(Resource.Color.primaryBase));
        }

        public void DisableFinishButton()
        {
            finishButton.Enabled = false;
            finishButton.Background = Context.GetDrawable(Resource.Drawable.btn_primary_disable);
            finishButton.SetTextColor(Context.GetColorStateList(Resource.Color.primaryDisable));
        }

        public void ShowConnectionError()
        {
            ShowInfoDialog(Resource.String.errorintmsgnetwork);
        }

        public void ShowDefaultError()
        {
            ShowInfoDialog(Resource.String.errorintmsgdefault);
        }

        public void ShowInvalidData()
        {
            ShowInfoDialog(Resource.String.errorintmsginvalidarequest);
        }

        public void ShowCodeError()
        {
            codeTextInputLayout.ErrorEnabled = true;
            codeTextInputLayout.SetErrorTextColor(Context.GetColorStateList(Resource.Color.warningPrimary));
            codeTextInputLayout.Error = GetString(Resource.String.register_invalid_code);
        }

        public void HideCodeError()
        {
            codeTextInputLayout.ErrorEnabled = false;
            codeTextInputLayout.Error = null;
        }

        /// <summary>
        /// The account is active: its credentials (the document number is the username) are kept
        /// as the session that the session check signs in with. The host Activity must implement
        /// IRegisterActivityView.
        /// </summary>
        public void VerificationSuccess()
        {
            ValidationUtility.SaveUserSession(registerModel.DocumentNumber, registerModel.Password, new GetProfileBody(), "");
            (Activity as IRegisterActivityView).NavigateToValidateSession();
        }

        #endregion

        private void ShowInfoDialog(int messageId)
        {
            infoDialog.SetMessage(Resources.GetString(messageId));
            infoDialog.Show(Activity.SupportFragmentManager, InfoDialog.TAG);
        }

        /// <summary>
        /// The presenter is released before the base teardown, while the view is still intact.
        /// </summary>
        public override void OnDestroy()
        {
            presenter.OnDestroy();
            base.OnDestroy();
        }
    }
}
