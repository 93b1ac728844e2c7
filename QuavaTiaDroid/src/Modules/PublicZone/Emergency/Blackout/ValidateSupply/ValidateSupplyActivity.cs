/*
 * Collects and checks the customer number at the start of the public-zone blackout report. The
 * activity only binds views and forwards events: each text change, the next button, the back row,
 * the help row and the search button call a presenter method. The presenter calls back through the
 * view interface to read the number, toggle the submit button, show field errors or dialogs, and
 * navigate. A SupplyTextWatcher is attached to the number field, and a LoadingDialog created in
 * OnCreate is released in OnDestroy. A valid supply is passed on to the failure-at-home form as
 * JSON together with the typed number.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using Data.models.Response.Supply.Retrive;
using QuavaTia.Droid.Modules.Commons;
using QuavaTia.Droid.Modules.Core;
using QuavaTia.Droid.Modules.Utils;
using Google.Android.Material.TextField;
using Newtonsoft.Json;
using System;

namespace QuavaTia.Droid.Modules.PublicZone.Emergency.Blackout.ValidateSupply
{
    [Activity(Label = "@string/app_name",
              Theme = "@style/AppTheme",
              ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize,
              ScreenOrientation = ScreenOrientation.Portrait)]
    public class ValidateSupplyActivity : BaseActivity, IValidateSupplyView
    {
        private TextView tolbarTitleTextView;
        private LinearLayout backLinearLayout;
        private LinearLayout numberClientLinearLayout;
        private ValidateSupplyPresenter validateSupplyPresenter;
        private EditText numberClientEditText;
        private Button nextButton;
        private Button searchButton;
        /// <summary>
        /// Created in OnCreate and kept for the activity's whole lifetime. ShowLoading and
        /// HideLoading reuse this same instance, and OnDestroy releases it.
        /// </summary>
        private LoadingDialog loadingDialog;
        private TextView exampleNumberClient;
        /// <summary>
        /// Each error method builds a new GenericDialog and overwrites this field, so the field
        /// holds only the most recently shown dialog.
        /// </summary>
        private GenericDialog errorDialog;

        public override int ProvideLayoutId()
        {
            return QuavaTia.Droid.Resource.Layout.activity_validate_supply;
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(ProvideLayoutId());
            FindViews();
            validateSupplyPresenter = new ValidateSupplyPresenter(this);
            // The watcher is registered before the TextChanged handler in SetFieldsEvents, so both
            // react to every edit of the number field.
            numberClientEditText.AddTextChangedListener(new SupplyTextWatcher(numberClientEditText));
            SetFieldsEvents();
            loadingDialog = new LoadingDialog(this);
            LoadToolbar();
        }

        protected override void OnResume()
        {
            base.OnResume();

            SendAnalyticsScreen(this, "Falla en el hogar público - Ingresar cliente");
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Runs after base.OnDestroy so that the loading dialog is released when the activity
            // goes away.
            loadingDialog.OnDestroy();
        }

        void LoadToolbar()
        {
            backLinearLayout.Visibility = Android.Views.ViewStates.Visible;
        }

        private void SetFieldsEvents()
        {
            SetTitle();

            // On every edit, the presenter checks the supply, then the client number, then whether
            // the example text should show. That order is kept for each keystroke.
            numberClientEditText.TextChanged += (a, b) =>
            {
                validateSupplyPresenter.OnSupplyChanged();
                validateSupplyPresenter.OnClientNumberChanged();
                validateSupplyPresenter.ValidateExampleClientText();
            };

            nextButton.Click += (a, b) =>
            {
                validateSupplyPresenter.OnClickedNextButton();
            };

            backLinearLayout.Click += (a, b) =>
            {
                // The back row records its analytics event before the presenter handles the back
                // action.
                SendAnalyticsEvent("Falla_en_el_hogar_público", "Tap", "Continuar proceso reporte");
                validateSupplyPresenter.OnClickedBackButton();
            };

            numberClientLinearLayout.Click += (a, b) =>
            {
                SendAnalyticsEvent("Falla_en_el_hogar_público", "Tap", "Ayuda número cliente");
                validateSupplyPresenter.OnClickedHelpClientButton();
            };

            searchButton.Click += (a, b) =>
            {
                SendAnalyticsEvent("Falla_en_el_hogar_público", "Tap", "Buscar número cliente");
                validateSupplyPresenter.OnClickedSearchButton();
            };
        }

        public void ShowSystemError()
        {
            errorDialog = new GenericDialog(this, Resources.GetString(QuavaTia.Droid.Resource.String.not_found_user_number_dialog_description));
            errorDialog.ShowDialog();
        }

        public void ShowInternetError()
        {
            errorDialog = new GenericDialog(this, Resources.GetString(QuavaTia.Droid.Resource.String.not_internet_connection_dialog_description));
            errorDialog.ShowDialog();
        }

        public void ShowInvalidData()
        {
            errorDialog = new GenericDialog(this, Resources.GetString(QuavaTia.Droid.Resource.String.not_found_user_number_dialog_invalid_describe));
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

        public void NavigateToPublicHome()
        {
            // Finish simply pops this screen, so "public home" is whichever activity launched it.
            Finish();
        }

        public void NavigateToHelpClient()
        {
            var toolbarTitle = Resources.GetString(QuavaTia.Droid.Resource.String.header_num_client);
            var intent = new Android.Content.Intent(this, typeof(SupplyHelp.ClientHelpActivity));
            // The help screen receives its toolbar title as the TOOLBAR_TITLE string extra rather
            // than choosing its own title.
            intent.PutExtra("TOOLBAR_TITLE", toolbarTitle);
            Navigate(intent);
        }

        void SetTitle()
        {
            tolbarTitleTextView.Text = Resources.GetString(QuavaTia.Droid.Resource.String.emergency_action_title);
        }

        void Navigate(Android.Content.Intent intent)
        {
            StartActivity(intent);
        }

        public string GetClientNumber()
        {
            return numberClientEditText.Text;
        }

        public void EnableSubmitButton()
        {
            // Enabling and disabling the button also swaps its background and text colour, so the
            // enabled state is visible as well as functional. The presenter is expected to call
            // these two methods as a pair.
            nextButton.Enabled = true;
            nextButton.Background = GetDrawable(QuavaTia.Droid.Resource.Drawable.button_blue);
            nextButton.SetTextColor(GetColorStateList(QuavaTia.Droid.Resource.Color.neutral_white));
        }

        public void DisableSubmitButton()
        {
            nextButton.Enabled = false;
            nextButton.Background = GetDrawable(QuavaTia.Droid.Resource.Drawable.button_gray_light);
            nextButton.SetTextColor(GetColorStateList(QuavaTia.Droid.Resource.Color.neutral_gray_one));
        }

        public void HideKeyBoard()
        {
            Android.Views.InputMethods.InputMethodManager inputMethodManager = (Android.Views.InputMethods.InputMethodManager)GetSystemService(Android.Content.Context.InputMethodService);
            // The field's window token identifies the window whose soft keyboard should be hidden,
            // so the field must be attached when this is called.
            inputMethodManager.HideSoftInputFromWindow(numberClientEditText.WindowToken, Android.Views.InputMethods.HideSoftInputFlags.None);
        }

        public void ShowNumberClientError()
        {
            ShowFieldError(numberClientEditText, Resources.GetString(QuavaTia.Droid.Resource.String.not_clienNumber));
        }

        public void HideNumberClientError()
        {
            HideFieldError(numberClientEditText);
        }

        void ShowFieldError(EditText editText, string stringError)
        {
            // The code assumes the EditText's grandparent is the TextInputLayout, which is the
            // usual Material nesting with an inner frame. The error text is cleared to empty
            // before the new message is set, and error display is then enabled and coloured.
            TextInputLayout textInputLayout = editText.Parent.Parent as TextInputLayout;
            textInputLayout.Error = string.Empty;
            textInputLayout.Error = stringError;
            textInputLayout.ErrorEnabled = true;
            textInputLayout.SetErrorTextColor(GetColorStateList(QuavaTia.Droid.Resource.Color.support_error));
        }

        void HideFieldError(EditText editText)
        {
            TextInputLayout textInputLayout = editText.Parent.Parent as TextInputLayout;
            textInputLayout.Error = null;
            textInputLayout.ErrorEnabled = false;
            // Clearing the field error also hides the example text, so ShowExampleClientText has
            // to be called again when the example should come back.
            exampleNumberClient.Visibility = Android.Views.ViewStates.Gone;
        }

        public void ShowExampleClientText()
        {
            exampleNumberClient.Visibility = Android.Views.ViewStates.Visible;
        }

        public void HideExampleClientText()
        {
            exampleNumberClient.Visibility = Android.Views.ViewStates.Gone;
        }

        public void NavigateToPublicForm(SupplyDetailBody body)
        {
            // The supply detail is sent as JSON under SUPPLY, the typed text under SUPPLY_NUMBER,
            // and a true PUBLIC_ZONE_DETAIL_FAILURE flag tells the shared form that it was opened
            // from the public zone.
            var supply = JsonConvert.SerializeObject(body);
            var supplyNumber = numberClientEditText.Text;

            var intent = new Android.Content.Intent(this, typeof(Commons.FailureAtHome.FailureAtHomeActivity));
            intent.PutExtra("SUPPLY", supply);
            intent.PutExtra("SUPPLY_NUMBER", supplyNumber);
            intent.PutExtra("PUBLIC_ZONE_DETAIL_FAILURE", true);
            Navigate(intent);
        }

        public void OpenSearchClient()
        {
            var uri = Android.Net.Uri.Parse("https://accountlookup.example");
            // An ACTION_VIEW intent lets the system pick an app that can open the URI, such as a
            // browser.
            Android.Content.Intent intent = new Android.Content.Intent(Android.Content.Intent.ActionView, uri);
            StartActivity(intent);
        }

        void FindViews()
        {
            // Only views are bound here. The loading dialog is created separately in OnCreate, and
            // the error dialogs are created when they are shown.
            tolbarTitleTextView = FindViewById<TextView>(QuavaTia.Droid.Resource.Id.tolbarTitleTextView);
            backLinearLayout = FindViewById<LinearLayout>(QuavaTia.Droid.Resource.Id.backLinearLayout);
            numberClientLinearLayout = FindViewById<LinearLayout>(QuavaTia.Droid.Resource.Id.numberClientLinearLayout);
            numberClientEditText = FindViewById<EditText>(QuavaTia.Droid.Resource.Id.numberClientEditText);
            nextButton = FindViewById<Button>(QuavaTia.Droid.Resource.Id.nextButton);
            searchButton = FindViewById<Button>(QuavaTia.Droid.Resource.Id.searchButton);
            exampleNumberClient = FindViewById<TextView>(QuavaTia.Droid.Resource.Id.exampleNumberClient);
        }
    }
}
