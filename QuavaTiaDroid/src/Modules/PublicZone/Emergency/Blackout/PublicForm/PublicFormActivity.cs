/*
 * Collects a person's names, document type and number, email and two phone numbers for a public
 * outage report on one supply, then passes them on to the report screen. OnCreate reads the supply
 * detail JSON and supply number from the intent, creates a presenter bound to this activity, and
 * wires every field's text change to a presenter callback. The presenter side decides validity,
 * while this class only reads field values and shows or hides errors, example texts, hints and the
 * enabled state of the next button. The document type given to SetFields is only applied to the
 * spinner later, when SetDocumentTypeSpinnerAdapter runs, so it must be stored before that step.
 */
using Android.App;
using Android.Content.PM;
using FR.Ganfra.Materialspinner;
using Newtonsoft.Json;
using Android.Graphics;
using Android.Text;
using Android.Views;
using Android.Widget;
using System;
using System.Text;
using QuavaTia.Droid.Modules.Core;
using QuavaTia.Droid.Modules.PublicZone.Emergency.Register;

namespace QuavaTia.Droid.Modules.PublicZone.Emergency.Blackout.PublicForm
{
    [Activity(Label = "@string/app_name",
    Theme = "@style/AppTheme",
    ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize,
    ScreenOrientation = ScreenOrientation.Portrait)]
    public class PublicFormActivity : BaseActivity, IPublicFormView
    {
        /// <summary>
        /// Raw supply number from the intent extras; setSupplyNumber shows it after a label and a
        /// space.
        /// </summary>
        private string supplyNumber;
        private TextView titleTextView;
        private LinearLayout backLinearLayout;
        private TextView numberSupplyTextView;
        private PublicFormPresenter publicFormPresenter;
        private FR.Ganfra.Materialspinner.MaterialSpinner typeDocumentMaterialSpinner;
        private EditText emailEditText;
        private EditText documentNumberEditText;
        private EditText firstNameEditText;
        private EditText lastNameEditText;
        private EditText phoneEditText;
        private EditText secondPhoneEditText;
        private Button nextButton;
        private string typeDocument;
        /// <summary>
        /// Spinner position last seen; -1 until the adapter is set. The ItemSelected handler
        /// compares against it so the document number is cleared only on a real change of type.
        /// </summary>
        private int selectedDocumentTypePosition = -1;

        /// <summary>
        /// Extra keys used both to read this screen's input and to pass data on to the report
        /// screen.
        /// </summary>
        public const string EXTRA_SUPPLY = "SUPPLY";
        public const string EXTRA_SUPPLY_NUMBER = "SUPPLY_NUMBER";
        /// <summary>
        /// Supply detail deserialized from the EXTRA_SUPPLY JSON; handed back unchanged by
        /// getSupplyDetail.
        /// </summary>
        private Data.models.Response.Supply.Retrive.SupplyDetailBody supplyDetail;
        private TextView examplePhoneTextView;
        private TextView exampleSecondPhoneTextView;

        public override int ProvideLayoutId()
        {
            return Resource.Layout.account_basic_public_activity;
        }

        protected override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(ProvideLayoutId());

            // Views must be looked up first, because every later step dereferences these fields.
            FindViews();
            publicFormPresenter = new PublicFormPresenter(this);
            // Extras are read before SetFieldsEvents, since setSupplyNumber needs supplyNumber.
            GetExtras();
            // These phone handlers are attached before LoadData, while the other field handlers
            // are attached after it.
            LoadExampleText();
            publicFormPresenter.LoadData();
            SetFieldsEvents();
            SetTitle();
            // The adapter is attached after the handlers, so the ItemSelected handler exists when
            // the initial selection is applied.
            SetDocumentTypeSpinnerAdapter();
            LoadToolbar();

            
        }

        protected override void OnResume()
        {
            base.OnResume();

            // Sent on every resume, not only when the activity is first created.
            SendAnalyticsScreen(this, "Falla en el hogar público - Ingresar datos personales");
        }
        private void LoadToolbar()
        {
            backLinearLayout.Visibility = ViewStates.Visible;
        }

        private void GetExtras()
        {
            // Expects both extras to be present; EXTRA_SUPPLY carries a SupplyDetailBody
            // serialized as JSON.
            supplyDetail = JsonConvert.DeserializeObject<Data.models.Response.Supply.Retrive.SupplyDetailBody>(Intent.Extras.GetString(EXTRA_SUPPLY));
            supplyNumber = Intent.Extras.GetString(EXTRA_SUPPLY_NUMBER);
        }
        private void SetFieldsEvents()
        {
            setSupplyNumber();

            backLinearLayout.Click += delegate { publicFormPresenter.OnClickedBackButton(); };
            firstNameEditText.TextChanged += (a, b) => { publicFormPresenter.OnFirstNameChanged(); };
            lastNameEditText.TextChanged += (a, b) => { publicFormPresenter.OnLastNameChanged(); };
            // The presenter is told about a type change and a number change on every selection
            // event, including a reselection of the same entry.
            typeDocumentMaterialSpinner.ItemSelected += (a, b) =>
            {
                publicFormPresenter.OnDocumentTypeChanged();
                publicFormPresenter.OnDocumentNumberChanged();

                // Example: a prefilled CC sits at recorded position 1. An event for position 1
                // returns here and keeps the number. Picking position 2 records 2 and clears the
                // text, which fires TextChanged and so calls OnDocumentNumberChanged a second
                // time.
                if (typeDocumentMaterialSpinner.SelectedItemPosition == selectedDocumentTypePosition)
                    return;
                selectedDocumentTypePosition = typeDocumentMaterialSpinner.SelectedItemPosition;
                documentNumberEditText.Text = string.Empty;

            };
            documentNumberEditText.TextChanged += (a, b) => { publicFormPresenter.OnDocumentNumberChanged(); };
            emailEditText.TextChanged += (a, b) => { publicFormPresenter.OnEmailChanged(); };
            phoneEditText.TextChanged += (a, b) => { publicFormPresenter.OnCellphonenumberChanged(); };
            secondPhoneEditText.TextChanged += (a, b) => { publicFormPresenter.OnStaticphonenumberChanged(); };
            nextButton.Click += delegate
            {
                SendAnalyticsEvent("Falla_en_el_hogar_público", "Tap", "Continuar proceso reporte");

                publicFormPresenter.OnNextButtonClicked();
            };

        }
        /// <summary>
        /// Adds a second TextChanged handler to each phone field, so both the example-text check
        /// and the field check run on every keystroke.
        /// </summary>
        private void LoadExampleText() {
            phoneEditText.TextChanged += (a, b) => { publicFormPresenter.ValidateExamplePhoneText(); };
            secondPhoneEditText.TextChanged += (a, b) => { publicFormPresenter.ValidateExampleSecondNumberText(); };
        }

        private void SetTitle()
        {
            titleTextView.Text = Resources.GetString(Resource.String.public_form_title);
        }
        private void setSupplyNumber()
        {
            numberSupplyTextView.Text = GetString(Resource.String.public_form_supply_number) + " " + supplyNumber;
        }
        /// <summary>
        /// Only finishes this activity, which returns to whatever screen is below it in the back
        /// stack.
        /// </summary>
        public void NavigateToPublicAddSupply()
        {
            Finish();
        }
        private void Navigate(Android.Content.Intent intent)
        {
            StartActivity(intent);
        }
        public string GetFirstName()
        {
            return firstNameEditText.Text;
        }

        public string GetLastname()
        {
            return lastNameEditText.Text;
        }
        /// <summary>
        /// With the string adapter this is the label text, which the switches below compare against
        /// "CE", "CC", "NIT" and "NUIP".
        /// </summary>
        public string GetDocumentType()
        {
            return typeDocumentMaterialSpinner.SelectedItem.ToString();
        }

        public string GetDocumentNumber()
        {
            return documentNumberEditText.Text;
        }

        public string GetEmail()
        {
            return emailEditText.Text;
        }

        public string GetCellphoneNumber()
        {
            return phoneEditText.Text;
        }

        public string GetSecondphoneNumber()
        {
            return secondPhoneEditText.Text;
        }

        public void ShowFirstNameError()
        {
            ShowFieldError(firstNameEditText, Resources.GetString(Resource.String.public_form_error_first_name));
        }

        public void HideFirstNameError()
        {
            HideFieldError(firstNameEditText);
        }

        public void ShowLastnameError()
        {
            ShowFieldError(lastNameEditText, Resources.GetString(Resource.String.public_form_error_lastname));
        }
        public void HideLastnameError()
        {
            HideFieldError(lastNameEditText);
        }

        public void ShowEmailError()
        {
            ShowFieldError(emailEditText, Resources.GetString(Resource.String.public_form_error_email));
        }

        public void HideEmailError()
        {
            HideFieldError(emailEditText);
        }

        /// <summary>
        /// A type outside the four known codes maps to -1. The field is still put into error state,
        /// but with an empty message.
        /// </summary>
        public void ShowDocumentNumberError(string documentType)
        {
            var resourceId = documentType switch
            {
                "CE" => Resource.String.public_form_error_number_document_ce,
                "CC" => Resource.String.public_form_error_number_document_cc,
                "NIT" => Resource.String.public_form_error_number_document_nit,
                "NUIP" => Resource.String.public_form_error_number_document_nuip,
                _ => -1
            };

            var errorString = resourceId > 0 ? GetString(resourceId) : "";

            ShowFieldError(documentNumberEditText, errorString);
        }

        public void HideDocumentNumberError()
        {
            HideFieldError(documentNumberEditText);
        }

        public void ShowCellphoneError()
        {
            ShowFieldError(phoneEditText, Resources.GetString(Resource.String.public_form_error_cellphone));
        }

        public void ShowCellphoneInThreeError()
        {
            ShowFieldError(phoneEditText, Resources.GetString(Resource.String.public_form_error_cellphone_in_three));
        }

        public void HideCellphoneError()
        {
            HideFieldError(phoneEditText);
        }

        public void ShowSecondphoneError()
        {
            ShowFieldError(secondPhoneEditText, Resources.GetString(Resource.String.public_form_error_secondphone));
        }

        public void ShowSecondphoneInSevenError()
        {
            ShowFieldError(secondPhoneEditText, Resources.GetString(Resource.String.public_form_error_secondphone_in_seven));
        }

        public void HideSecondphoneError()
        {
            HideFieldError(secondPhoneEditText);
        }
        public void ShowExamplePhoneText()
        {
            examplePhoneTextView.Visibility = ViewStates.Visible;
        }
        public void HideExamplePhoneText()
        {
            examplePhoneTextView.Visibility = ViewStates.Gone;
        }
        public void ShowExampleSecondPhoneText()
        {
            exampleSecondPhoneTextView.Visibility = ViewStates.Visible;
        }

        public void HideExampleSecondPhoneText()
        {
            exampleSecondPhoneTextView.Visibility = ViewStates.Gone;

        }
        /// <summary>
        /// Relies on the layout nesting each EditText two levels inside a TextInputLayout; the
        /// error colour is set on every call.
        /// </summary>
        private void ShowFieldError(EditText editText, string stringError)
        {
            var textInputLayout = editText.Parent.Parent as Google.Android.Material.TextField.TextInputLayout;
            textInputLayout.ErrorEnabled = true;
            textInputLayout.SetErrorTextColor(GetColorStateList(Resource.Color.error_color));
            textInputLayout.Error = stringError;
        }

        private void HideFieldError(EditText editText)
        {
            var textInputLayout = editText.Parent.Parent as Google.Android.Material.TextField.TextInputLayout;
            // Turns off the error state and also clears the message, so a later ShowFieldError
            // starts from a clean state.
            textInputLayout.ErrorEnabled = false;
            textInputLayout.Error = null;
        }
        public Data.models.Response.Supply.Retrive.SupplyDetailBody getSupplyDetail()
        {
            return supplyDetail;
        }

        /// <summary>
        /// Fills the spinner from the string array and selects the entry matching typeDocument,
        /// which is set earlier through SetFields.
        /// </summary>
        private void SetDocumentTypeSpinnerAdapter()
        {
            string[] documentTypes = Resources.GetStringArray(Resource.Array.public_form_document_type);

            var typeDocumentAdapter = new ArrayAdapter<string>(this, Resource.Layout.public_form_document_type_item, documentTypes);
            typeDocumentAdapter.SetDropDownViewResource(Resource.Layout.public_form_document_type_drop_down_item);
            typeDocumentMaterialSpinner.Adapter = typeDocumentAdapter;
            typeDocumentMaterialSpinner.SetSelection(typeDocumentAdapter.GetPosition(typeDocument));
            // The position is recorded right away, so the selection event raised for this initial
            // choice hits the early return in the handler and does not wipe a prefilled document
            // number.
            selectedDocumentTypePosition = typeDocumentMaterialSpinner.SelectedItemPosition;
            typeDocumentMaterialSpinner.SetPaddingSafe(0, 0, 0, 0);
            // Notifies the presenter once for the initial type, because the handler only runs on
            // later selection events.
            publicFormPresenter.OnDocumentTypeChanged();
        }

        /// <summary>
        /// Picks the floating label from the selected type; any unknown type gets an empty hint.
        /// </summary>
        public void UpdateDocumentNumberHint()
        {
            var resourceId = GetDocumentType() switch
            {
                "CE" => Resource.String.public_form_document_number_ce_label,
                "CC" => Resource.String.public_form_document_number_cc_label,
                "NIT" => Resource.String.public_form_document_number_nit_label,
                "NUIP" => Resource.String.public_form_document_number_nuip_label,
                _ => -1
            };

            var textInputLayout = documentNumberEditText.Parent.Parent as Google.Android.Material.TextField.TextInputLayout;
            textInputLayout.Hint = resourceId > 0 ? GetString(resourceId) : "";
        }

        /// <summary>
        /// Enabling also swaps the background and text colour, so the button's look always matches
        /// its state.
        /// </summary>
        public void EnableNextButton()
        {
            nextButton.Enabled = true;
            nextButton.Background = GetDrawable(Resource.Drawable.background_primary_button);
            nextButton.SetTextColor(GetColorStateList(Resource.Color.text_color2));
        }

        public void DisableNextButton()
        {
            nextButton.Enabled = false;
            nextButton.Background = GetDrawable(Resource.Drawable.background_primary_button_disable);
            nextButton.SetTextColor(GetColorStateList(Resource.Color.text_color_disable));
        }

        /// <summary>
        /// Both objects travel as JSON strings. The supply number extra is the displayed header
        /// text, so it includes the label before the number.
        /// </summary>
        public void NavigateToNextSection(object GetPublicFormModel, Data.models.Response.Supply.Retrive.SupplyDetailBody getSupplyDetail )
        {
            var registerModelToSend = JsonConvert.SerializeObject(GetPublicFormModel);
            var supplyModelToSend = JsonConvert.SerializeObject(getSupplyDetail);

            var intent = new Android.Content.Intent(this, typeof(PublicReport.PublicReportActivity));
            var numberSupplyStr = numberSupplyTextView.Text;

            intent.PutExtra(EXTRA_SUPPLY, supplyModelToSend);
            intent.PutExtra("REGISTER", registerModelToSend);
            intent.PutExtra(EXTRA_SUPPLY_NUMBER, numberSupplyStr);

            Navigate(intent);
        }

        /// <summary>
        /// Each assignment fires any TextChanged handlers already attached. The document type is
        /// only stored here and is not applied to the spinner.
        /// </summary>
        public void SetFields(string firstName, string lastName, string email, string phone, string secondaryPhone, string documentNumber, string typeDocumentSelected)
        {
            firstNameEditText.Text = firstName;
            lastNameEditText.Text = lastName;
            emailEditText.Text = email;
            phoneEditText.Text = phone;
            secondPhoneEditText.Text = secondaryPhone;
            documentNumberEditText.Text = documentNumber;

            typeDocument = typeDocumentSelected;
        }

        /// <summary>
        /// SetFilters replaces every existing filter. CE and CC allow 10 characters, while NUIP and
        /// NIT below allow 11.
        /// </summary>
        public void SetMaxLengthDniCe()
        {
            documentNumberEditText.SetFilters(new Android.Text.IInputFilter[] { new Android.Text.InputFilterLengthFilter(10) });
        }

        public void SetMaxLengthNuip()
        {
            documentNumberEditText.SetFilters(new Android.Text.IInputFilter[] { new Android.Text.InputFilterLengthFilter(11) });
        }

        public void SetMaxLengthNit()
        {
            documentNumberEditText.SetFilters(new Android.Text.IInputFilter[] { new Android.Text.InputFilterLengthFilter(11) });
        }

        /// <summary>
        /// Ids come from account_basic_public_activity, the layout set in OnCreate.
        /// </summary>
        private void FindViews()
        {
            titleTextView = FindViewById<TextView>(Resource.Id.publicFormToolbarTitleTextView);
            backLinearLayout = FindViewById<LinearLayout>(Resource.Id.publicFormBackLinearLayout);
            numberSupplyTextView = FindViewById<TextView>(Resource.Id.publicFormNumberSupplyTextView);
            typeDocumentMaterialSpinner = FindViewById<MaterialSpinner>(Resource.Id.typeDocumentMaterialSpinner);
            documentNumberEditText = FindViewById<EditText>(Resource.Id.publicFormInputDocumentNumberEditText);
            emailEditText = FindViewById<EditText>(Resource.Id.publicFormInputEmailEditText);
            firstNameEditText = FindViewById<EditText>(Resource.Id.publicFormInputNameEditText);
            lastNameEditText = FindViewById<EditText>(Resource.Id.publicFormInputLastnameEditText);
            phoneEditText = FindViewById<EditText>(Resource.Id.publicFormInputPhoneEditText);
            secondPhoneEditText = FindViewById<EditText>(Resource.Id.publicFormInputSecondPhoneEditText);
            nextButton = FindViewById<Button>(Resource.Id.publicFormNextButton);
            examplePhoneTextView = FindViewById<TextView>(Resource.Id.publicFormExamplePhoneTextView);
            exampleSecondPhoneTextView = FindViewById<TextView>(Resource.Id.publicFormExampleSecondPhoneTextView);
        }
    }
}
