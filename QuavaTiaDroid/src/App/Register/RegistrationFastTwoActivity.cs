/*
 * Runs the second step of a quick person registration. On creation it binds the layout views,
 * fills the document-type and phone spinners from string-array resources and wires the focus,
 * text, consent and Next handlers. It then prefills fields from DataManager and locks the
 * identification, email or phone fields according to its flags. Every edit or consent change
 * re-runs the presenter's static text validation, which also receives the Next button, and every
 * focus change re-runs its focus validation. Pressing Next checks that the typed document still
 * matches the one held in DataManager, stores the form values there, sends account and profile
 * bodies, and then either calls the fast registration service with status R4 or sends a mobile
 * OTP, sets status R2 and opens VerifyCheckInActivity.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Common;
using Common.functions;
using Common_Android.CrossSectionalComponents.CrossComponents;
using Common_Android.CrossSectionalComponents.CrossViewControllers;
using Data.models.Request.User.Create;
using Data.models.Request.User.Update;
using QuavaTia.Droid.App.Consents;
using QuavaTia.Droid.App.Dialogs;
using QuavaTia.Droid.App.Utils;
using QuavaTia.Droid.Modules.Core;
using FR.Ganfra.Materialspinner;
using Google.Android.Material.TextField;
using Newtonsoft.Json;
using Plugin.CurrentActivity;
using Plugin.Connectivity;
using AndroidX.Core.App;

namespace QuavaTia.Droid.App.Register
{
    /// <summary>
    /// Orientation and screen-size changes are declared as handled, so Android does not recreate
    /// the activity on them and the typed values and attached handlers stay in place; the screen is
    /// also fixed to portrait.
    /// </summary>
    [Activity(
        Theme = "@style/ThemeNoToolbar",
        ConfigurationChanges = global::Android.Content.PM.ConfigChanges.Orientation | global::Android.Content.PM.ConfigChanges.ScreenSize,
        ScreenOrientation = ScreenOrientation.Portrait)]
    public class RegistrationFastTwoActivity : BaseActivity, IRegistrationFastTwoView, ActivityCompat.IOnRequestPermissionsResultCallback, TextView.IOnEditorActionListener
    {
        #region variables

        /// <summary>
        /// Created in OnCreate after the views are wired. The instance is only used to show the
        /// success dialog, while field validation goes through the presenter's static methods.
        /// </summary>
        private RegistrationFastTwoPresenter registrationFastTwoPresenter;

        #region header

        private LinearLayout linearLayout1;
        private TextView textView1;
        private TextView textView3;
        private TextView textView2;
        private TextView lblNameActivity;
        #endregion

        #region email
        private EditText txtRegistFastEmail;
        private TextInputLayout tilUserEmail;
        #endregion

        #region password       
        private TextInputLayout tilRegFastPassword1;
        private EditText txtRegFastPassword1;
        private TextInputLayout tilRegFastPasswordConfirm;
        private EditText txtRegFastPasswordConfirm;
        private LinearLayout linearLayCharacteresPass1;
        private LinearLayout linearLayCharacteresPass2;
        private LinearLayout linearLayCharacteresPass3;
        private LinearLayout linearLayCharacteresPass4;
        private LinearLayout linearLayCharacteresPass5;
        /// <summary>
        /// The five character-rule text views and the five image views below are passed, in this
        /// order, to the focus validation as two groups of five.
        /// </summary>
        private TextView txtRegFastPasswordCharacters1;
        private TextView txtRegFastPasswordCharacters2;
        private TextView txtRegFastPasswordCharacters3;
        private TextView txtRegFastPasswordCharacters4;
        private TextView txtRegFastPasswordCharacters5;
        private ImageView imgRegFastPasswordCharacters;
        private ImageView imgRegFastPasswordCharacters2;
        private ImageView imgRegFastPasswordCharacters3;
        private ImageView imgRegFastPasswordCharacters4;
        private ImageView imgRegFastPasswordCharacters5;
        #endregion

        #region identification
        private LinearLayout linearLayDatosPerTitle;
        private TextView textRegFastPersonalData;
        private EditText txtCedulaRegFast;
        private TextInputLayout tilRegFastIdentif;
        /// <summary>
        /// Document-type spinner. Its selected text is joined to the typed number as "type-number",
        /// and that string must match DataManager's stored pair before anything is submitted.
        /// </summary>
        private MaterialSpinner userIdentificationCol;
        #endregion

        #region user name
        private EditText EditTNameRegFast;
        private TextInputLayout tilNameRegFast;
        private EditText txtLastNameRegFast;
        private TextInputLayout tilLastNameRegFast;
        #endregion

        #region phone
        private EditText txtRegFastPhone;
        private TextInputLayout tilRegFastPhone;
        /// <summary>
        /// Phone spinner. Each entry is split on commas: the text before the first comma is used as
        /// the country for phone validation, and the text after it, with parentheses removed, is
        /// used as the dialing prefix.
        /// </summary>
        private MaterialSpinner phoneRegFastspinner;
        private TextView numberPhoneExample;
        private TextView phoneErrorMessage;
        #endregion

        #region terms  and  conditions
        private CheckBox termsAndConditionCheck;
        private CheckBox privacyCheck;
        private Button termsAndConditionButton;
        private Button privacyButton;
        #endregion

        #region footer
        private LinearLayout llBtnBack;
        private Button btnRegFast2Next;
        #endregion

        #endregion

        #region Metodos del sistema

        /// <summary>
        /// Used by OnCreate in SetContentView, so every FindViewById call in the find methods
        /// resolves against this layout.
        /// </summary>
        public override int ProvideLayoutId()
        {
            return Resource.Layout.activity_registro_pegolignetwo;
        }


        protected override void OnCreate(Bundle savedInstanceState)
        {
            // The order matters. findViews fills the fields, and both prepareSpinnners and
            // SetFieldEvents dereference them. A failure here is only logged, and the code after
            // the try still runs.
            try
            {
                base.OnCreate(savedInstanceState);
                SetContentView(ProvideLayoutId());
                findViews();
                prepareSpinnners();
                SetFieldEvents();
            }
            catch (Exception e)
            {
                System.Console.WriteLine("OnCreate Exception : " + e.Message);
            }

            // This runs after SetFieldEvents, so this title replaces the one set there.
            lblNameActivity.Text = "Registro de Personas";
            llBtnBack.Visibility = ViewStates.Visible;
            llBtnBack.Click += delegate {
                this.Finish();
            };

            // Handlers attached above call only static presenter methods, so they do not need this
            // instance. Only RegistrationSuccess depends on it.
            registrationFastTwoPresenter = new RegistrationFastTwoPresenter(this);
            // Next starts disabled. After this point it changes only through the text validation,
            // which receives the button, or through the failure branches of the submit method.
            btnRegFast2Next.Enabled = false;

            // The TextChanged handlers are already attached, so each prefill assignment here and
            // below also triggers the full text validation.
            txtCedulaRegFast.Text = DataManager.CCNumbergetClienInfo;

            // When the flag is set, the identification field is locked and the name, last name,
            // phone and email come from ClientInfoResponse, if one exists. Otherwise only phone
            // and email are filled, from separate DataManager values.
            if (DataManager.isGetClienInfo)
            {
                // Disable txt fields

                DisableEditText(txtCedulaRegFast);
                if (DataManager.ClientInfoResponse != null)
                {
                    EditTNameRegFast.Text = DataManager.ClientInfoResponse.Nombre;
                    txtLastNameRegFast.Text = DataManager.ClientInfoResponse.Apellidos;
                    txtRegFastPhone.Text = DataManager.ClientInfoResponse.Movil;
                    txtRegistFastEmail.Text = DataManager.ClientInfoResponse.Email;
                }             
            }
            else
            {              
                txtRegFastPhone.Text = DataManager.PhonegeClienInfo;
                txtRegistFastEmail.Text = DataManager.MailgeClienInfo;
            }
            // The email and phone locks are checked independently of the branch above. For
            // example, the email can be locked even when the flag above was not set.
            if (DataManager.isEmailClientInfo)
            {
                DisableEditText(txtRegistFastEmail);
            }
            if (DataManager.isPhoneClientInfo)
            {
                DisableEditText(txtRegFastPhone);
            }
        }

        /// <summary>
        /// The field is disabled and greyed out, but its text is still read on submit, so a
        /// prefilled value is still sent.
        /// </summary>
        private void DisableEditText(EditText editText)
        {
            editText.Enabled = false;
            editText.SetTextColor(Resources.GetColor(Resource.Color.evvanixSecondaryGray));
        }

        /// <summary>
        /// Both consent screens use request code 0. OnActivityResult tells them apart by the
        /// CONSENT extra in the returned intent, not by the code.
        /// </summary>
        private void clickedTermsAndConditions()
        {
            var intent = new Intent(this, typeof(ConsentsActivity));
            intent.PutExtra("CONSENT", "TERMS");
            this.StartActivityForResult(intent, 0);
        }


        private void clickedPrivacy()
        {
            var intent = new Intent(this, typeof(ConsentsActivity));
            intent.PutExtra("CONSENT", "PRIVACY");
            this.StartActivityForResult(intent, 0);
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            // A null result intent or a missing extra gives an empty type, which matches no case
            // and leaves both checkboxes unchanged.
            var type = data?.GetStringExtra("CONSENT") ?? "";
            // An Ok result checks the matching box and Canceled unchecks it, overriding whatever
            // state the tap on the checkbox left. Any other result code leaves the boxes as they
            // are. Setting Checked fires CheckedChange, which re-runs validation. For example, Ok
            // with CONSENT "PRIVACY" checks privacyCheck, and the Next button state is recomputed.
            if (resultCode == Result.Ok)
            {
                switch (type)
                {
                    case "TERMS":
                        termsAndConditionCheck.Checked = true;
                        break;
                    case "PRIVACY":
                        privacyCheck.Checked = true;
                        break;
                }
            }
            else
            if (resultCode == Result.Canceled)
            {
               switch (type)
                {
                    case "TERMS":
                        termsAndConditionCheck.Checked = false;
                        break;
                    case "PRIVACY":
                        privacyCheck.Checked = false;
                        break;
                }
            }


        }

        #endregion

        #region funciones activas view
        /// <summary>
        /// Each section's finder only assigns fields. They must all run before prepareSpinnners and
        /// SetFieldEvents, which use the results.
        /// </summary>
        private void findViews()
        {

            findViewsForUserEmail();
            findViewsForUserIdentification();
            findViewsForUserFirstName();
            findViewsForUserLastName();
            findViewsPassword();
            findViewsForUserPhone();
            findViewsForTermsAndConditions();
            //footer FindViewById
            llBtnBack = FindViewById<LinearLayout>(Resource.Id.llBtnBack);
            lblNameActivity = FindViewById<TextView>(Resource.Id.lblNameActivity);
            btnRegFast2Next = FindViewById<Button>(Resource.Id.btnRegFast2Next);
        }

        /// <summary>
        /// The second checkbox and button pair, with the "Text2" ids, is the privacy consent, as
        /// clickedPrivacy and OnActivityResult treat it.
        /// </summary>
        private void findViewsForTermsAndConditions()
        {
            //Terms And Conditions
            termsAndConditionCheck = FindViewById<CheckBox>(Resource.Id.checkTermsAndConditions);
            termsAndConditionButton = FindViewById<Button>(Resource.Id.buttonTermsAndConditions);
            privacyCheck = FindViewById<CheckBox>(Resource.Id.checkTermsAndConditionsText2);
            privacyButton = FindViewById<Button>(Resource.Id.buttonTermsAndConditionsText2);
        }

        private void findViewsForUserEmail()
        {
            //user email
            txtRegistFastEmail = FindViewById<EditText>(Resource.Id.txtRegistFastEmail);
            tilUserEmail = FindViewById<TextInputLayout>(Resource.Id.tilUserEmail);
        }

        private void findViewsForUserIdentification()
        {
            //user identification
            txtCedulaRegFast = FindViewById<EditText>(Resource.Id.txtCedulaRegFast);
            tilRegFastIdentif = FindViewById<TextInputLayout>(Resource.Id.tilRegFastIdentif);
            userIdentificationCol = FindViewById<MaterialSpinner>(Resource.Id.userIdentificationCol);
        }

        private void findViewsPassword()
        {
            //password
            txtRegFastPassword1 = FindViewById<EditText>(Resource.Id.txtRegFastPassword1);
            tilRegFastPassword1 = FindViewById<TextInputLayout>(Resource.Id.tilRegFastPassword1);
            tilRegFastPasswordConfirm = FindViewById<TextInputLayout>(Resource.Id.tilRegFastPasswordConfirm);
            txtRegFastPasswordConfirm = FindViewById<EditText>(Resource.Id.txtRegFastPasswordConfirm);
            linearLayCharacteresPass1 = FindViewById<LinearLayout>(Resource.Id.linearLayCharacteresPass1);
            linearLayCharacteresPass2 = FindViewById<LinearLayout>(Resource.Id.linearLayCharacteresPass2);
            linearLayCharacteresPass3 = FindViewById<LinearLayout>(Resource.Id.linearLayCharacteresPass3);
            linearLayCharacteresPass4 = FindViewById<LinearLayout>(Resource.Id.linearLayCharacteresPass4);
            linearLayCharacteresPass5 = FindViewById<LinearLayout>(Resource.Id.linearLayCharacteresPass5);
            txtRegFastPasswordCharacters1 = FindViewById<TextView>(Resource.Id.txtRegFastPasswordCharacters1);
            txtRegFastPasswordCharacters2 = FindViewById<TextView>(Resource.Id.txtRegFastPasswordCharacters2);
            txtRegFastPasswordCharacters3 = FindViewById<TextView>(Resource.Id.txtRegFastPasswordCharacters3);
            txtRegFastPasswordCharacters4 = FindViewById<TextView>(Resource.Id.txtRegFastPasswordCharacters4);
            txtRegFastPasswordCharacters5 = FindViewById<TextView>(Resource.Id.txtRegFastPasswordCharacters5);
            imgRegFastPasswordCharacters = FindViewById<ImageView>(Resource.Id.imgRegFastPasswordCharacters);
            imgRegFastPasswordCharacters2 = FindViewById<ImageView>(Resource.Id.imgRegFastPasswordCharacters2);
            imgRegFastPasswordCharacters3 = FindViewById<ImageView>(Resource.Id.imgRegFastPasswordCharacters3);
            imgRegFastPasswordCharacters4 = FindViewById<ImageView>(Resource.Id.imgRegFastPasswordCharacters4);
            imgRegFastPasswordCharacters5 = FindViewById<ImageView>(Resource.Id.imgRegFastPasswordCharacters5);
        }

        private void findViewsForUserFirstName()
        {
            //user name
            EditTNameRegFast = FindViewById<EditText>(Resource.Id.txtNameRegFast);
            tilNameRegFast = FindViewById<TextInputLayout>(Resource.Id.tilNameRegFast);
        }

        private void findViewsForUserLastName()
        {
            //user name
            txtLastNameRegFast = FindViewById<EditText>(Resource.Id.txtLastNameRegFast);
            tilLastNameRegFast = FindViewById<TextInputLayout>(Resource.Id.tilLastNameRegFast);
        }

        private void findViewsForUserPhone()
        {
            //phone user
            txtRegFastPhone = FindViewById<EditText>(Resource.Id.txtRegFastPhone);
            tilRegFastPhone = FindViewById<TextInputLayout>(Resource.Id.tilRegFastPhone);
            // The phone spinner is bound to the id phoneidentificationspinner, not to an id that
            // matches the field name.
            phoneRegFastspinner = FindViewById<MaterialSpinner>(Resource.Id.phoneidentificationspinner);
            phoneErrorMessage = FindViewById<TextView>(Resource.Id.phoneErrorMessage);
            numberPhoneExample = FindViewById<TextView>(Resource.Id.numberPhoneExample);
        }

        /// <summary>
        /// Handlers are attached in three groups: focus, text, then consents. Next runs the async
        /// submit, and the Done key on the confirmation field goes to OnEditorAction. The title set
        /// here is overwritten later in OnCreate.
        /// </summary>
        private void SetFieldEvents()
        {
            getFocusChangedEvents();
            getTextChangedEvents();
            getTermsAndConditionsEvents();

            btnRegFast2Next.Click += async delegate
            {
                await PressButtonAndCallServiceWhitPreRegister();
            };
            // Only the password confirmation field routes editor actions to this activity's
            // OnEditorAction.
            txtRegFastPasswordConfirm.SetOnEditorActionListener(this);

            TypographyEvvanix.Intance.SetActivity(this);
            ValidationUtility.CloseSession();
            lblNameActivity.Text = "Registro personas";
        }

        private void getTermsAndConditionsEvents()
        {
            // On each consent checkbox, a tap opens the consent screen, while any check change,
            // whether from a tap or from OnActivityResult, re-runs validation. The buttons next to
            // them only open the screen.
            termsAndConditionCheck.Click += delegate {
                this.clickedTermsAndConditions();
            };
            termsAndConditionCheck.CheckedChange += delegate {
                this.textChangeEditText();
            };
            termsAndConditionButton.Click += delegate {
                this.clickedTermsAndConditions();
            };

            privacyCheck.Click += delegate {
                this.clickedPrivacy();
            };
            privacyCheck.CheckedChange += delegate {
                this.textChangeEditText();
            };
            privacyButton.Click += delegate {
                this.clickedPrivacy();
            };
        }

        /// <summary>
        /// Every editable field calls the same full validation, so after any single edit the Next
        /// button state reflects the whole form.
        /// </summary>
        private void getTextChangedEvents()
        {
            getTextChangedEventEmail();
            getTextChangedEventPasswords();
            getTextChangedEventsIdentification();
            getTextChangedEventsName();
            getTextChangedEventsLastName();
            getTextChangedEventsPhone();
        }

        private void getTextChangedEventsPhone()
        {
            //user phonepass1
            txtRegFastPhone.TextChanged += delegate {

                this.textChangeEditText();
            };
        }

        private void getTextChangedEventsLastName()
        {
            txtLastNameRegFast.TextChanged += delegate {

                this.textChangeEditText();
            };
        }

        private void getTextChangedEventsName()
        {
            EditTNameRegFast.TextChanged += delegate {

                this.textChangeEditText();
            };
        }

        private void getTextChangedEventsIdentification()
        {
            //user identification
         
            txtCedulaRegFast.TextChanged += delegate {
                this.textChangeEditText();
            };
            txtCedulaRegFast.TextChanged += delegate {
                this.textChangeEditText();
            };
        }

        private void getTextChangedEventPasswords()
        {
            //user passwordpass1
            txtRegFastPassword1.TextChanged += delegate {

                // Whitespace filtering is applied to the two password fields and the email field
                // before validation. The name, last name, identification and phone fields do not
                // get it.
                ValidationAndroid.FilterWhiteSpace(txtRegFastPassword1);

                this.textChangeEditText();
            };
            //user passwordpass2
            txtRegFastPasswordConfirm.TextChanged += delegate {

                ValidationAndroid.FilterWhiteSpace(txtRegFastPasswordConfirm);

                this.textChangeEditText();
            };
        }

        private void getTextChangedEventEmail()
        {
            //user email
            txtRegistFastEmail.TextChanged += delegate {

                ValidationAndroid.FilterWhiteSpace(txtRegistFastEmail);

                this.textChangeEditText();
            };
        }

        private void getFocusChangedEvents()
        {
            getFocusChangedEventEmail();
            getFocusChangedEventPasswords();
            getFocusChangedEventIdentification();
            getFocusChangedEventName();
            getFocusChangedEventLastName();
            getFocusChangedEventPhone();
        }

        private void getFocusChangedEventEmail()
        {
            //user email

            txtRegistFastEmail.FocusChange += delegate
            {
                txtRegistFastEmail.Text = txtRegistFastEmail.Text.Trim();

                this.focusChangeEditText();
            };
        }

        private void getFocusChangedEventPasswords()
        {
            //user passwordpass1
            txtRegFastPassword1.FocusChange += delegate {
                this.focusChangeEditText();
            };

            //user passwordpass2
            txtRegFastPasswordConfirm.FocusChange += delegate {
                this.focusChangeEditText();
            };
        }

        private void getFocusChangedEventIdentification()
        {

            txtCedulaRegFast.FocusChange += delegate {
                this.focusChangeEditText();
            };
        }

        private void getFocusChangedEventName()
        {
            EditTNameRegFast.FocusChange += delegate {
                this.focusChangeEditText();
            };
        }

        private void getFocusChangedEventLastName()
        {
            txtLastNameRegFast.FocusChange += delegate {

                // The last name is trimmed on each focus change the same way, while the first name
                // field is left untrimmed.
                txtLastNameRegFast.Text = txtLastNameRegFast.Text.Trim();

                this.focusChangeEditText();
            };
        }

        private void getFocusChangedEventPhone()
        {
            //user phonepass1
            txtRegFastPhone.FocusChange += delegate {
                this.focusChangeEditText();
            };
        }

        /// <summary>
        /// A focus change on any field re-validates every field, including the input layouts, the
        /// password rule views and both spinners. Exceptions are only logged, so the user is not
        /// interrupted.
        /// </summary>
        private void focusChangeEditText()
        {
            try
            {
                RegistrationFastTwoPresenter.validateFocusChangedEvents(
                    this,
                    txtRegistFastEmail, tilUserEmail,
                    txtRegFastPassword1, tilRegFastPassword1,
                    txtRegFastPasswordConfirm, tilRegFastPasswordConfirm,
                    txtRegFastPasswordCharacters1, txtRegFastPasswordCharacters2, txtRegFastPasswordCharacters3, txtRegFastPasswordCharacters4, txtRegFastPasswordCharacters5,
                    imgRegFastPasswordCharacters, imgRegFastPasswordCharacters2, imgRegFastPasswordCharacters3, imgRegFastPasswordCharacters4, imgRegFastPasswordCharacters5,
                    txtCedulaRegFast, tilRegFastIdentif, userIdentificationCol,
                    EditTNameRegFast, tilNameRegFast,
                    txtLastNameRegFast, tilLastNameRegFast,
                    txtRegFastPhone, tilRegFastPhone, phoneRegFastspinner, numberPhoneExample, phoneErrorMessage);
            }
            catch (Exception e)
            {

                System.Console.WriteLine("focusChangeEditText Exception : " + e.Message);
            }
        }

        /// <summary>
        /// Text validation gets a smaller set of views than focus validation. It gets only the
        /// confirmation TextInputLayout, but it also gets both consent checkboxes and the Next
        /// button, whose enabled state it can change.
        /// </summary>
        private void textChangeEditText()
        {

            try
            {
                RegistrationFastTwoPresenter.validateTextChangeEvents(
                this,
                txtRegistFastEmail,
                txtRegFastPassword1, txtRegFastPasswordConfirm, tilRegFastPasswordConfirm,

                txtCedulaRegFast, userIdentificationCol,
                EditTNameRegFast,
                txtLastNameRegFast,
                txtRegFastPhone, phoneRegFastspinner,

                termsAndConditionCheck, privacyCheck,
                btnRegFast2Next);

            }
            catch (Exception e)
            {

                System.Console.WriteLine("textChangeEditText Exception : " + e.Message);
            }
        }

        /// <summary>
        /// Both spinners must have adapters before submit, because it reads SelectedItem from each
        /// of them.
        /// </summary>
        private void prepareSpinnners()
        {
            UserIdentificationSpinner(userIdentificationCol);
            LoadPhoneIdentificationSpinner(phoneRegFastspinner);
        }

        /// <summary>
        /// Opens the same loading dialog that the submit method opens at its start.
        /// </summary>
        public void ShowLoading()
        {
            LoadingDialog.ViewDialogoLoading(this);
        }

        /// <summary>
        /// The items come from a string-array resource with the platform's simple spinner layouts,
        /// so SelectedItem yields the entry's string.
        /// </summary>
        private void UserIdentificationSpinner(MaterialSpinner Spinner)
        {
            var adapter = ArrayAdapter<string>.CreateFromResource(this, Resource.Array.color_array_idcolombia, global::Android.Resource.Layout.SimpleSpinnerItem);
            adapter.SetDropDownViewResource(global::Android.Resource.Layout.SimpleSpinnerDropDownItem);
            Spinner.Adapter = adapter;
        }

        private async Task PressButtonAndCallServiceWhitPreRegister()
        {
            // The loading dialog opens before any check. Every failure branch below closes it
            // again and re-enables Next.
            LoadingDialog.ViewDialogoLoading(this);

            string selectedTypeDocument = userIdentificationCol.SelectedItem.ToString();
            // For example, type "CC" and number "123" give "CC-123". The same string is later
            // stored as DataManager.DocumentNumber and sent in the status change.
            string registerDocumento = selectedTypeDocument + "-" + txtCedulaRegFast.Text;
            // OnCreate prefilled the field with CCNumbergetClienInfo, so this matches only if the
            // user picked the same type and did not edit the number.
            string DocumentoSF = DataManager.CCgetClienInfo + "-" + DataManager.CCNumbergetClienInfo;
            // The country is the spinner text before the first comma. It is used only for phone
            // validation.
            string country = GetCountryName(phoneRegFastspinner.SelectedItem.ToString());
            btnRegFast2Next.Enabled = false;

            if (registerDocumento == DocumentoSF)
            {

                // Every required field must be non-empty, the email and phone must pass validation
                // and the two passwords must match. Only then is anything stored or sent.
                if (txtRegFastPassword1.Text.Equals(txtRegFastPasswordConfirm.Text) &&
                    !string.IsNullOrEmpty(selectedTypeDocument) &&
                    !string.IsNullOrEmpty(txtCedulaRegFast.Text) &&
                    !string.IsNullOrEmpty(txtRegistFastEmail.Text) &&
                    (TransverseUtilitiesAndroid.ValidateEmail(txtRegistFastEmail.Text)) &&
                    !string.IsNullOrEmpty(txtRegFastPhone.Text) &&
                    (TransverseUtilitiesAndroid.ValidatePhonesCOWithoutPrefix(txtRegFastPhone.Text, country)) &&
                    !string.IsNullOrEmpty(txtRegFastPassword1.Text) && !string.IsNullOrEmpty(txtRegFastPasswordConfirm.Text) &&
                    txtRegFastPassword1.Text.Equals(txtRegFastPasswordConfirm.Text))
                {
                    // These DataManager values must be set before CreateNewAccountBodyUniqueId
                    // runs, because that method reads DocumentNumber, Email, Password and Phone
                    // from DataManager rather than from its parameters. Phone is stored with the
                    // spinner prefix attached.
                    DataManager.DocumentType = selectedTypeDocument;
                    DataManager.Email = txtRegistFastEmail.Text;
                    DataManager.Phone = Composemobileprefix(phoneRegFastspinner, txtRegFastPhone.Text);
                    DataManager.Password = txtRegFastPasswordConfirm.Text;
                    DataManager.DocumentNumber = registerDocumento;
                    // Mobile components new account component EMERALDA
                    DataManager.CreateAccountBody = CreateNewAccountBodyUniqueId(
                        "CO", //country
                        EditTNameRegFast.Text, //firstName
                        txtLastNameRegFast.Text, //lastName
                        false, //isBusiness
                        txtRegFastPasswordConfirm.Text //password
                    );
                    // Mobile components new account component SF
                    NewAccountBody bodyNewAccount = CreateNewAccountBodySF(
                        selectedTypeDocument, //IdentificationType
                        txtCedulaRegFast.Text, //IdentificationNumber
                        EditTNameRegFast.Text, //Name
                        txtLastNameRegFast.Text, //Last Name
                        txtRegistFastEmail.Text, //email
                        txtRegFastPhone.Text  //phone
                                              );
                    // The account body built with the document-type and number parameters is sent
                    // first, and the profile body built from the same values follows.
                    await Bussiness.Base.BusinessBase<Bussiness.Facade.UserBusinessFacade>.Instance.CreateNewAccount(bodyNewAccount);


                    SetProfileBody bodySetProfile = CreateSetProfileBodySF(
                    selectedTypeDocument, //IdentificationType
                    txtCedulaRegFast.Text, //IdentificationNumber
                    EditTNameRegFast.Text, //Name
                    txtLastNameRegFast.Text, //Last Name
                    txtRegistFastEmail.Text, //email
                    txtRegFastPhone.Text  //phone
                    );
                    // The profile update is awaited before the connectivity check below.
                    await Bussiness.Base.BusinessBase<Bussiness.Facade.UserBusinessFacade>.Instance.SetProfile(bodySetProfile);



                    // When there is no connection, no registration step runs: the loading dialog
                    // is closed, the button re-enabled and the no-connection message shown.
                    if (CrossConnectivity.Current.IsConnected)
                    {
                        // The flag set for prefilled client info picks the fast path. Otherwise
                        // the OTP-based registration runs.
                        if (DataManager.isGetClienInfo)
                        {
                            // Passes the prefixed phone from DataManager and the document type
                            // from DataManager, not from the spinner, together with the number as
                            // typed.
                            var response = await Data.services.Base.ServiceBase<Bussiness.Facade.UserBusinessPartials.RegistrationFastBussinessFacade>.Instance.RegistrationFast(txtRegistFastEmail.Text, txtRegFastPassword1.Text, EditTNameRegFast.Text, txtLastNameRegFast.Text, DataManager.Phone, DataManager.CCgetClienInfo, txtCedulaRegFast.Text);
                            if (response.Success)
                            {
                                // The untyped ResponseBody is serialized and parsed again as
                                // ResponseRegistrationFast, so the evvanixId can be read through
                                // typed properties.
                                var serialized = JsonConvert.SerializeObject(response.ResponseBody);
                                var responseForLogin = JsonConvert.DeserializeObject<Data.models.Response.RegistrationFast.ResponseRegistrationFast>(serialized);
                                var body = responseForLogin.Body;

                                // The flag and the returned evvanixId are kept in DataManager for
                                // later screens.
                                DataManager.AfterResetFlow = true;
                                DataManager.EvvanixId = body.data.evvanixId;

                                // Status R4 is set with the email as username and the
                                // "type-number" string as typed, without dot removal.
                                ChangeStatusRequest bodyChangeStatus = CreateChangeStatusRequest(
                                    txtRegistFastEmail.Text,
                                    registerDocumento,
                                    "R4"
                                    );
                                await Bussiness.Base.BusinessBase<Bussiness.Facade.UserBusinessFacade>.Instance.ChangeStatus(bodyChangeStatus);
                                // The success dialog is shown through the presenter instance
                                // created in OnCreate.
                                RegistrationSuccess();
                            }
                            else
                            {
                                // On a failed response, the dialog is closed, Next is re-enabled
                                // and the invalid-data message is shown, so the user can retry.
                                LoadingDialog.CloseDialogoLoading();
                                btnRegFast2Next.Enabled = true;
                                MessageActionDismissDialog.ViewDialog(this, CommonsConstantsCO.MESSAGE_DIALOG_INVALIDDATA);
                            }

                        }
                        else
                        {
                            // The OTP registration runs as an async void method, so this method
                            // continues without waiting for it.
                            NormalRegistration(registerDocumento);
                        }
                    }
                    else
                    {
                        LoadingDialog.CloseDialogoLoading();
                        btnRegFast2Next.Enabled = true;
                        MessageActionDismissDialog.ViewDialog(this, CommonsConstantsCO.MESSAGE_DIALOG_WITHOUTCONNECTION);
                    }
                }
            }
            else
            {
                //ErrorDocumento
                LoadingDialog.CloseDialogoLoading();
                // The typed "type-number" differs from the stored one, so nothing is sent. The
                // user is told the identification number was changed.
                btnRegFast2Next.Enabled = true;
                MessageActionDismissDialog.ViewDialog(this, "Modifico el número de identificación.");
            }
        }

        /// <summary>
        /// Returns the trimmed text before the first comma. A made-up entry "Name, (+12)" gives
        /// "Name". Text with no comma comes back whole and trimmed.
        /// </summary>
        public string GetCountryName(string selectedValue)
        {
            string[] parts = selectedValue.Split(',');
            string stringPart3 = parts[0].Trim();
            return stringPart3;
        }

        /// <summary>
        /// Takes the text between the first and second comma, strips parentheses, prepends it to
        /// the number and trims the ends. For example, "Name, (+12)" and "3001234567" give " +12"
        /// plus the number, then "+123001234567". An entry without a comma makes parts[1] throw.
        /// </summary>
        private string Composemobileprefix(MaterialSpinner phoneidentificationspinner, String phonenumber)
        {
            string mobileprefix = "";
            String userphoneinfo = phoneidentificationspinner.SelectedItem.ToString();
            string[] parts = userphoneinfo.Split(",");
            string stringPart2 = parts[1];
            stringPart2 = stringPart2.Replace("(", "");
            stringPart2 = stringPart2.Replace(")", "");

            mobileprefix = stringPart2 + phonenumber;

            return mobileprefix.Trim();
        }

        /// <summary>
        /// Loads the phone spinner entries that GetCountryName and Composemobileprefix parse.
        /// </summary>
        private void LoadPhoneIdentificationSpinner(MaterialSpinner Spinner)
        {
            var adapter = ArrayAdapter<string>.CreateFromResource(this, Resource.Array.color_array_phone_number_mobile, global::Android.Resource.Layout.SimpleSpinnerItem);
            adapter.SetDropDownViewResource(global::Android.Resource.Layout.SimpleSpinnerDropDownItem);
            Spinner.Adapter = adapter;
        }

        #endregion


        #region Components

        /// <summary>
        /// Builds a body only when the country is "CO". Any other value returns an empty
        /// NewAccountBodyUniqueId. The claim is named businessId or personalId depending on
        /// isBusiness, and it carries DataManager.DocumentNumber.
        /// </summary>
        private NewAccountBodyUniqueId CreateNewAccountBodyUniqueId(string country, string firstName, string lastName, bool isBusiness, string password)
        {
            NewAccountBodyUniqueId createAccountBody = new NewAccountBodyUniqueId();
            if (country == "CO")
            {
                var attributes = new UserAttributes[] {
                    new UserAttributes {
                        country = country,
                        claims = new Claim[] {
                            new Claim { name = isBusiness? "businessId" : "personalId" , value = DataManager.DocumentNumber }
                        }
                    }
                };
                // DataManager.UserConsents must hold JSON with a Consents array, because its
                // Length sizes the array built below.
                var resultConsents = JsonConvert.DeserializeObject<Data.models.Response.User.Create.RetrieveConsentsResponse>(DataManager.UserConsents);
                var consentsList = resultConsents.Consents;
                var consents = new UserConsents[consentsList.Length];
                int i = 0;
                // The index i moves with the loop, so each retrieved consent gets one entry,
                // marked as given, with a fixed channel and language.
                foreach (var item in consentsList)
                {
                    consents[i] = new UserConsents
                    {
                        id = item.Id,
                        group = item.Group,
                        channel = "EVVANIX_APP_COL",
                        language = "es_ES",
                        given = true
                    };
                    i++;
                }
                var metadata = new Metadata
                {
                    language = "es_ES",
                    processChannel = "EVVANIX_APP_COL",
                };
                // The password parameter is used only when DataManager.Password is null. The email
                // and phone come from DataManager, so they are the values stored just before this
                // call.
                createAccountBody = new NewAccountBodyUniqueId
                {
                    email = DataManager.Email,
                    password = DataManager.Password == null ? password : DataManager.Password,
                    firstName = firstName,
                    phoneNumber = DataManager.Phone,
                    lastName = lastName,
                    countryCode = country,
                    attributes = attributes,
                    consents = consents,
                    metadata = metadata
                };
            }
            return createAccountBody;
        }

        /// <summary>
        /// The document number has its dots removed, so "1.234.567" is sent as "1234567", both as
        /// username and inside evvanixID.
        /// </summary>
        private NewAccountBody CreateNewAccountBodySF(string documentType, string documentNumber, string txtCheckInFirstName, string txtCheckInFirstSurname, string txtCheckInEmail, string txtCheckInPhone)
        {
            // If building the body throws, the error is only logged and this empty body is
            // returned and sent.
            NewAccountBody createSfBodyRequest = new NewAccountBody();

            try
            {
                documentNumber = documentNumber.Replace(".", "");

                // The consent and notification flags are fixed values, not taken from the form's
                // checkboxes. For example, type "CC" and number "1.234.567" give evvanixID
                // "CC-1234567".
                createSfBodyRequest = new NewAccountBody
                {
                    TipoCliente = "PERSONA",
                    Username = documentNumber,
                    Nombre = txtCheckInFirstName,
                    Email = txtCheckInEmail,
                    Password = "<DEFAULT_ACCOUNT_PASSWORD>",
                    TipoDocumento = documentType,
                    NumeroDocumento = documentNumber,
                    ApellidoPaterno = txtCheckInFirstSurname,
                    ApellidoMaterno = string.Empty,
                    TelefonoPrincipal = txtCheckInPhone,
                    Consentimiento = false,
                    ConsentimientoMarketing = false,
                    ConsentimientoTerceros = false,
                    ConsentimientoPerfil = true,
                    FlagNotificacionesEmail = false,
                    FlagFacturaElectronica = false,
                    FlagEmailOlvidado = false,
                    Idioma = "ES",
                    Origen = "COD",
                    Canal = "CAN002",
                    evvanixID = documentType + "-" + documentNumber
                };
            }
            catch (Exception e)
            {
                System.Console.WriteLine("CreateNewAccountBodySF Exception : " + e.Message);

            }

            return createSfBodyRequest;

        }
        /// <summary>
        /// Uses the same dot removal and "type-number" evvanixID as the account body, so both
        /// records carry the same identifier.
        /// </summary>
        private SetProfileBody CreateSetProfileBodySF(string documentType, string documentNumber, string txtCheckInFirstName, string txtCheckInFirstSurname, string txtCheckInEmail, string txtCheckInPhone)
        {
            // On an exception this empty body is returned, and the caller still sends it to
            // SetProfile.
            SetProfileBody setProfileBodySF = new SetProfileBody();

           
            try
            {
                documentNumber = documentNumber.Replace(".", "");

                // The optional name, phone and communication fields are sent as empty strings or
                // false. The username and document number use the dot-stripped number.
                setProfileBodySF = new SetProfileBody
                {
                    TipoCliente = "PERSONA",
                    Username = documentNumber,
                    Nombre = txtCheckInFirstName,
                    SegundoNombre = string.Empty,
                    ApellidoPaterno = txtCheckInFirstSurname,
                    ApellidoMaterno = string.Empty,
                    TelefonoPrincipal = txtCheckInPhone,
                    TelefonoSecundario = string.Empty,
                    Email = txtCheckInEmail,
                    NumeroDocumentoUsuario = documentNumber,
                    ConsentimientoMarketing = false,
                    Origen = "COD",
                    ComunicacionPorSms = false,
                    ComunicacionPorEmail = false,
                    evvanixID = documentType + "-" + documentNumber,
                    Uso = "SI"
                  
                };
            }
            catch (Exception e)
            {
                System.Console.WriteLine("CreateSetProfileBodySF Exception : " + e.Message);

            }

            return setProfileBodySF;

        }

        /// <summary>
        /// The evvanixID passed here is the spinner type and number as typed, without the dot
        /// removal applied to the account and profile bodies.
        /// </summary>
        private ChangeStatusRequest CreateChangeStatusRequest(string txtCheckInEmail, string txtCheckcompleteID, string statusUID)
        {
            // The country is fixed and the email serves as username. The caller passes the status,
            // R4 on the fast path and R2 on the OTP path.
            ChangeStatusRequest registerSFBodyChangeStatus = new ChangeStatusRequest
            {
                country = "Colombia",
                statusUID = statusUID,
                evvanixID = txtCheckcompleteID,
                Subject = "changeStatus",
                MessageId = "App",
                username = txtCheckInEmail
            };
            return registerSFBodyChangeStatus;
        }

        /// <summary>
        /// Only Done is handled: the keyboard is hidden and focus is cleared, which fires
        /// FocusChange and so runs the focus validation. Any other action returns false, so the
        /// system's default handling applies.
        /// </summary>
        public bool OnEditorAction(TextView v, [GeneratedEnum] ImeAction actionId, KeyEvent e)
        {
            bool handled = false;
            if (actionId == ImeAction.Done)
            {
                TransverseUtilitiesAndroid.Intance.HideKeyboard(this, txtRegFastPasswordConfirm);
                txtRegFastPasswordConfirm.ClearFocus();
                handled = true;
            }
            return handled;
        }

        /// <summary>
        /// Delegates to the presenter instance, so it works only after OnCreate has created it.
        /// </summary>
        private void RegistrationSuccess()
        {
            registrationFastTwoPresenter.ShowInfoDialogRegistrationSuccess(this);
        }

        /// <summary>
        /// The OTP is sent with the "REGISTRATION" context and awaited before status R2 is set.
        /// VerifyCheckInActivity is started only after both awaits finish, with the
        /// "registration-step2" transaction extra.
        /// </summary>
        public async void NormalRegistration(string registerDocumento)
        {
            await ValidationAndroid.sendMobileOTP(this, "REGISTRATION", false);
            ChangeStatusRequest bodyChangeStatus = CreateChangeStatusRequest(
                                   txtRegistFastEmail.Text,
                                   registerDocumento,
                                   "R2"
                                   );
            await Bussiness.Base.BusinessBase<Bussiness.Facade.UserBusinessFacade>.Instance.ChangeStatus(bodyChangeStatus);
            var intentRegisterCheckInActivity = new Intent(this, typeof(VerifyCheckInActivity));
            intentRegisterCheckInActivity.PutExtra("ADOBE_TRANSACTION", "registration-step2");
            StartActivity(intentRegisterCheckInActivity);

        }

        #endregion
    }
}
