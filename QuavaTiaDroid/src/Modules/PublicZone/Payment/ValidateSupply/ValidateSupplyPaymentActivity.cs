/*
 * Screen in the public, pre-login zone where the user enters a client number to pay. Every text
 * change runs the presenter's checks, which switch the Next button, the field error and the
 * example hint through the view methods here. Next asks the presenter to look up the supply, and
 * on success NavigateToPublicPayment opens payment selection with the number, address and
 * municipality. The help row opens ClientHelpActivity with a title, the search button opens a web
 * page, and the presenter picks the error dialog from the service status code.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using AndroidX.Core.Content;
using Common.functions;
using Data.models.ManageLocalData;
using Data.models.Response.Supply.Retrive;
using QuavaTia.Droid.App.AdobeAnalytics;
using QuavaTia.Droid.Modules.Commons;
using QuavaTia.Droid.Modules.Core;
using QuavaTia.Droid.Modules.PublicZone.Payment.PaymentSelection;
using QuavaTia.Droid.Modules.SupplyHelp;
using QuavaTia.Droid.Modules.Utils;
using Google.Android.Material.TextField;
using Realms;
using System;

namespace QuavaTia.Droid.Modules.PublicZone.Payment.ValidateSupply
{
    [Activity(Label = "@string/app_name", Theme = "@style/AppTheme", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize, ScreenOrientation = ScreenOrientation.Portrait)]
    public class ValidateSupplyPaymentActivity : BaseActivity, IValidateSupplyPaymentView
    {
        private TextView tolbarTitleTextView;
        private TextView bodyFirstMessageTextView;
        private LinearLayout backLinearLayout;
        private LinearLayout numberClientLinearLayout;
        private ValidateSupplyPaymentPresenter validateSupplyPresenter;
        private EditText numberClientEditText;
        private Button nextButton;
        private Button searchButton;
        private LoadingDialog loadingDialog = null;
        private TextView exampleNumberClient;
        private GenericDialog errorDialog = null;

        public override int ProvideLayoutId()
        {
            return Resource.Layout.activity_validate_supply_payment;
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Sets this screen's layout before FindViews looks up its views.
            SetContentView(ProvideLayoutId());
            FindViews();
            validateSupplyPresenter = new ValidateSupplyPaymentPresenter(this);
            numberClientEditText.AddTextChangedListener(new SupplyTextWatcher(numberClientEditText));
            SetFieldsEvents();
            // The TextChanged handlers are attached before LoadData runs, so the restored number
            // goes through the same checks as typed text and the button, error and hint match it.
            validateSupplyPresenter.LoadData();
            loadingDialog = new LoadingDialog(this);
            LoadToolbar();
            AdobeHelper.TrackPaymentPublicZoneStep1(false, "app:co:prelogin-home:payment:step1");
        }

        protected override void OnResume()
        {
            base.OnResume();
            // Sent on every return to the foreground, unlike the step tracking in OnCreate, which
            // is sent once per creation.
            SendAnalyticsScreen(this, "Pago público - Ingresar número de cliente");
        }

        private void LoadToolbar()
        {
            backLinearLayout.Visibility = ViewStates.Visible;
        }

        private void SetFieldsEvents()
        {
            SetTitle();
            SetBodyText();

            // Order matters: HideNumberClientError also hides the example text, so
            // ValidateExampleClientText runs last and shows it again when the field is empty.
            numberClientEditText.TextChanged += (a, b) =>
            {
                validateSupplyPresenter.OnSupplyChanged();
                validateSupplyPresenter.OnClientNumberChanged();
                validateSupplyPresenter.ValidateExampleClientText();
            };

            nextButton.Click += (a, b) =>
            {
                SendAnalyticsEvent("Pago_público", "Tap", "Continuar proceso pago");
                validateSupplyPresenter.OnClickedNextButton();
            };

            backLinearLayout.Click += (a, b) =>
            {
                validateSupplyPresenter.OnClickedBackButton();
            };

            numberClientLinearLayout.Click += (a, b) =>
            {
                SendAnalyticsEvent("Pago_público","Tap", "Ayuda número cliente");
                validateSupplyPresenter.OnClickedHelpClientButton();
            };

            searchButton.Click += (a, b) =>
            {
                SendAnalyticsEvent("Pago_público", "Tap","Buscar número cliente");
                validateSupplyPresenter.OnClickedSearchButton();
            };
        }

        public void ShowSystemError()
        {
            // Each error builds a new dialog, and errorDialog keeps only the latest one.
            errorDialog = new GenericDialog(this, @GetString(Resource.String.system_error_message));
            errorDialog.ShowDialog();
        }

        public void ShowInternetError()
        {
            errorDialog = new GenericDialog(this, @GetString(Resource.String.internet_error_message));
            errorDialog.ShowDialog();
        }

        public void ShowInvalidData()
        {
            errorDialog = new GenericDialog(this, @GetString(Resource.String.payment_bad_supply_message));
            errorDialog.ShowDialog();
        }

        public void ShowLoading()
        {
            loadingDialog.ShowDialog();
        }

        public void HideLoading()
        {
            loadingDialog.HideDialog();
        }

        /// <summary>
        /// Only finishes this activity, so the screen below it in the stack shows again.
        /// </summary>
        public void NavigateToPublicHome()
        {
            Finish();
        }

        public void NavigateToHelpClient()
        {
            string toolbar_title = Resources.GetString(Resource.String.help_client_supply);

            Intent intent = new Intent(this, typeof(ClientHelpActivity));
            intent.PutExtra(ClientHelpActivity.EXTRA_TITLE, toolbar_title);
            Navigate(intent);
        }

        private void SetTitle()
        {
            tolbarTitleTextView.Text = Resources.GetString(Resource.String.evvanix_pay_tool_bar_title);
        }

        private void SetBodyText()
        {
            bodyFirstMessageTextView.Text = Resources.GetString(Resource.String.validate_supply_payment_message);
        }

        private void Navigate(Intent intent)
        {
            StartActivity(intent);
        }

        /// <summary>
        /// Returns the raw field text. The presenter drops its last two characters for the lookup,
        /// while NavigateToPublicPayment keeps what comes before the first dash.
        /// </summary>
        public string GetClientNumber()
        {
            return numberClientEditText.Text;
        }

        /// <summary>
        /// The enabled and disabled states swap both the background drawable and the text color
        /// list, so the button's look follows its Enabled value.
        /// </summary>
        public void EnableSubmitButton()
        {
            nextButton.Enabled = true;
            nextButton.Background = GetDrawable(Resource.Drawable.white_paleturquoise_rounded_button);
            nextButton.SetTextColor(GetColorStateList(Resource.Color.selector_text_white_paleturquise));
        }

        public void DisableSubmitButton()
        {
            nextButton.Enabled = false;
            nextButton.Background = GetDrawable(Resource.Drawable.gray_graysecondary_rounded_button);
            nextButton.SetTextColor(GetColorStateList(Resource.Color.selector_text_graysecondary_white));
        }

        public void HideKeyBoard()
        {
            InputMethodManager imm = (InputMethodManager)GetSystemService(Context.InputMethodService);
            imm.HideSoftInputFromWindow(numberClientEditText.WindowToken, 0);
        }

        public void ShowNumberClientError()
        {
            ShowFieldError(numberClientEditText, Resources.GetString(Resource.String.number_client_error_message));
        }

        public void HideNumberClientError()
        {
            HideFieldError(numberClientEditText);
        }

        /// <summary>
        /// Expects the field to sit two levels below a TextInputLayout, as in this screen's layout.
        /// The error is cleared before the new text is set and shown in red.
        /// </summary>
        private void ShowFieldError(EditText editText, string stringError)
        {
            var textInputLayout = editText.Parent.Parent as TextInputLayout;
            textInputLayout.Error = string.Empty;
            textInputLayout.Error = stringError;
            textInputLayout.ErrorEnabled = true;
            textInputLayout.SetErrorTextColor(GetColorStateList(Resource.Color.luminousRed));
        }

        /// <summary>
        /// Also hides the example hint, which the TextChanged handler may show again right after.
        /// </summary>
        private void HideFieldError(EditText editText)
        {
            var textInputLayout = editText.Parent.Parent as TextInputLayout;
            textInputLayout.Error = null;
            textInputLayout.ErrorEnabled = false;
            exampleNumberClient.Visibility = ViewStates.Gone;
        }

        public void ShowExampleClientText()
        {
            exampleNumberClient.Visibility = ViewStates.Visible;
        }

        public void HideExampleClientText()
        {
            exampleNumberClient.Visibility = ViewStates.Gone;
        }

        /// <summary>
        /// Setting Text raises TextChanged, so a restored number runs the same checks as typed
        /// text.
        /// </summary>
        public void SetNumberClient(string numberClient)
        {
            numberClientEditText.Text = numberClient;
        }

        /// <summary>
        /// The supply number is the text before the first dash; for example, 123456-7 gives 123456.
        /// A missing address or municipality is sent as an empty string, so these extras are never
        /// null.
        /// </summary>
        public void NavigateToPublicPayment(SupplyDetailBody body)
        {
            var supplyNumber = numberClientEditText.Text.Split("-")[0];
            var supplyAddress = !string.IsNullOrEmpty(body.Direccion) ? body.Direccion : string.Empty;
            var supplyMunicipality = !string.IsNullOrEmpty(body.Municipio) ? body.Municipio : string.Empty;
            Intent intent = new Intent(this, typeof(PaymentSelectionActivity));
            intent.PutExtra("SUPPLY_ADDRESS", supplyAddress);
            intent.PutExtra("SUPPLY_MUNICIPALITY", supplyMunicipality);
            intent.PutExtra("SUPPLY_NUMBER", supplyNumber);
            Navigate(intent);
        }

        public void OpenSearchClient()
        {
            // Opens the lookup page in whatever app handles web links, outside this screen.
            var uri = Android.Net.Uri.Parse("https://consultacuenta.example");
            var intent = new Intent(Intent.ActionView, uri);
            StartActivity(intent);
        }

        private void FindViews()
        {
            // Every view used elsewhere in this class is looked up here, so FindViews must run
            // before any handler or presenter call.
            tolbarTitleTextView = FindViewById<TextView>(Resource.Id.tooloBarTitle_text_view);
            bodyFirstMessageTextView = FindViewById<TextView>(Resource.Id.validate_supply_message_title);
            backLinearLayout = FindViewById<LinearLayout>(Resource.Id.back_button_linear);
            numberClientLinearLayout = FindViewById<LinearLayout>(Resource.Id.supply_number_client_linear_layout);
            numberClientEditText = FindViewById<EditText>(Resource.Id.supply_number_client_edit);
            nextButton = FindViewById<Button>(Resource.Id.validate_supply_payment_next_button);
            searchButton = FindViewById<Button>(Resource.Id.search_message_button);
            exampleNumberClient = FindViewById<TextView>(Resource.Id.exampleNumberClient);
        }

        protected override void OnDestroy()
        {
            // Releases the loading dialog before the base teardown.
            loadingDialog.OnDestroy();
            base.OnDestroy();
        }
    }
}
