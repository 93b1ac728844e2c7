/*
 * Runs the quick registration screen: every focus or text change in the document, email and phone
 * fields goes through the presenter's static validators, which show field errors and switch the
 * consult button on or off. Pressing the button first asks the account service whether the email
 * or the mobile number, paired with the entered document, already matches exactly one account; if
 * so the presenter's dialog offers the login screen. Otherwise it clears the shared DataManager
 * flags and queries client info by email and by phone in parallel. It stores whatever comes back
 * in DataManager, then opens the second registration step.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.OS;
using Android.Widget;
using Android.Content;
using Android.Content.PM;
using QuavaTia.Droid.App.Login;
using QuavaTia.Droid.App.Utils;
using System.Threading.Tasks;
using Data.models.Request.User.Create;
using Data.models.Response.ClientInfo;
using Data.models.Response.User.Create;
using Data.services.Result;
using FR.Ganfra.Materialspinner;
using QuavaTia.Droid.App.Dialogs;
using QuavaTia.Droid.Modules.Core;
using Bussiness.Base;
using Bussiness.Facade;
using Android.Graphics;
using AndroidX.Core.Content;
using Newtonsoft.Json;
using Google.Android.Material.TextField;
using QuavaTia.Droid.Modules.Firebase;
using Android.Text;
using Android.Views;
using Common.functions;

namespace QuavaTia.Droid.App.Register
{
    /// <summary>
    /// Locked to portrait; because orientation and screen size changes are declared as handled,
    /// such changes do not recreate the activity and do not rerun OnCreate.
    /// </summary>
    [Activity(Theme = "@style/ThemeNoToolbar",ScreenOrientation = ScreenOrientation.Portrait, ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class RegistrationFastActivity : BaseActivity, IRegistrationFastView, AndroidX.Core.App.ActivityCompat.IOnRequestPermissionsResultCallback
    {
        private EditText txtCedula;
        private TextInputLayout tilRegFastIdentification;
        private MaterialSpinner userIdentificationCol;
        private EditText txtRegistFastEmail;
        private TextInputLayout tilRegistFastEmail;
        private EditText txtRegFastPhone;
        private TextInputLayout tilRegFastPhone;
        private TextView phoneErrorMessage;
        private TextView numberPhoneExample;
        private MaterialSpinner phoneIdentificationSpinner;
        /// <summary>
        /// Created in OnCreate once the views are bound; in this class only its ShowInfoDialog is
        /// called, since field validation goes through the presenter's static methods.
        /// </summary>
        private RegistrationFastPresenter registrationFastPresenter;
        private Button btnConsultar;
        private LinearLayout llBtnBack;
        private TextView textView2;
        private TextView lblNameActivity;


        public override int ProvideLayoutId()
        {
            return Resource.Layout.registrationfast;
        }

        /// <summary>
        /// The order matters: views must be found before events and adapters use the fields. Both
        /// spinners need adapters before any text or focus event fires, because the validators read
        /// their SelectedItem.
        /// </summary>
        protected override async void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(ProvideLayoutId());
            findViews();
            SetFieldEvents();
            UserIdentificationSpinner(userIdentificationCol);
            LoadPhoneIdentificationSpinner(phoneIdentificationSpinner);
            // The presenter keeps this activity as its view.
            registrationFastPresenter = new RegistrationFastPresenter(this);
            btnConsultar.Enabled = false;
            
            llBtnBack.Visibility = ViewStates.Visible;
            // Back simply finishes this activity, returning to whatever screen started it.
            llBtnBack.Click += (a,b) =>
            {
                this.Finish();
            };

            // Gives the button the same drawable and white60 text colour that the presenter's
            // disableNextButton uses, so it looks disabled until TextChangeEditText finds valid
            // input.
            btnConsultar.Background=ContextCompat.GetDrawable(this, Resource.Drawable.rounded_button_disabled);
            int txtColor = ContextCompat.GetColor(this,Resource.Color.white60);
            Color colorcito = new Color(txtColor);
            btnConsultar.SetTextColor(colorcito);
            btnConsultar.Enabled = false;


        }

        private void findViews()
        {
            txtCedula = FindViewById<EditText>(Resource.Id.etxtConsultUserIdentification);
            tilRegFastIdentification = FindViewById<TextInputLayout>(Resource.Id.tilRegFastIdentification);
            userIdentificationCol = FindViewById<MaterialSpinner>(Resource.Id.userIdentificationCol);
            txtRegistFastEmail = FindViewById<EditText>(Resource.Id.txt_regist_fast_email);
            tilRegistFastEmail = FindViewById<TextInputLayout>(Resource.Id.tilRegistFastEmail);
            txtRegFastPhone = FindViewById<EditText>(Resource.Id.txt_reg_fast_phone);
            tilRegFastPhone = FindViewById<TextInputLayout>(Resource.Id.tilRegFastPhone);
            phoneErrorMessage = FindViewById<TextView>(Resource.Id.registration_fast_phone_example);
            numberPhoneExample = FindViewById<TextView>(Resource.Id.registration_fast_phone_format_error);
            phoneIdentificationSpinner = FindViewById<MaterialSpinner>(Resource.Id.phoneidentificationspinner);
            btnConsultar = FindViewById<Button>(Resource.Id.btnConsultar);
            llBtnBack = FindViewById<LinearLayout>(Resource.Id.llBtnBack);
            lblNameActivity = FindViewById<TextView>(Resource.Id.lblNameActivity);
        }
        

        /// <summary>
        /// Attaches every UI handler; it runs once from OnCreate, so handlers are not added twice.
        /// </summary>
        private void SetFieldEvents()
        {
            // An exception escaping an async event handler is rethrown on the UI thread and can
            // end the app, so the lookup's exceptions are logged here instead.
            btnConsultar.Click += async (a,b) =>
            {
                try
                {
                    await PressButtonAndCallServicePreRegister();
                }
                catch (Exception e)
                {
                    System.Console.WriteLine("PressButtonAndCallServicePreRegister Exception : " + e.Message);
                }
            };
            
            //Cedula
            txtCedula.FocusChange += delegate {
                focusChangeEditText();
            };

            txtCedula.TextChanged += delegate {
                ValidationAndroid.FilterWhiteSpace(txtRegistFastEmail);
                textChangeEditText();
            };
            //Correo
            txtRegistFastEmail.FocusChange += delegate {
                // Trims the email when focus moves, so surrounding spaces do not reach validation
                // or the account request.
                txtRegistFastEmail.Text = txtRegistFastEmail.Text.Trim();
                focusChangeEditText();
            };

            txtRegistFastEmail.TextChanged += delegate {
                ValidationAndroid.FilterWhiteSpace(txtRegistFastEmail);
                textChangeEditText();
            };
            //Celular
            txtRegFastPhone.FocusChange += delegate { 
                focusChangeEditText();            
            };

            txtRegFastPhone.TextChanged+=delegate {
                textChangeEditText();
            };

            // The screen title is set in code rather than in the layout.
            lblNameActivity.Text = "Registro de personas";
            
        }
        /// <summary>
        /// Errors thrown by the validators are logged rather than propagated, so a failed check
        /// leaves the previous error display in place.
        /// </summary>
        private void focusChangeEditText()
        {
            try
            {
                RegistrationFastPresenter.EditTextMessageValidation(
                    this, 
                    txtCedula, 
                    tilRegFastIdentification,
                    userIdentificationCol, 
                    txtRegistFastEmail, 
                    tilRegistFastEmail,
                    txtRegFastPhone, 
                    tilRegFastPhone, 
                    phoneIdentificationSpinner, 
                    numberPhoneExample,
                    phoneErrorMessage
                );
            }
            catch (Exception e)
            {
                System.Console.WriteLine("focusChangeEditText Exception : " + e.Message);
            }


        }
        /// <summary>
        /// Runs on every keystroke in any of the three fields and recomputes whether the consult
        /// button is enabled.
        /// </summary>
        private void textChangeEditText()
        {
            try
            {
                RegistrationFastPresenter.TextChangeEditText(
                    this, 
                    txtCedula,
                    txtRegistFastEmail,
                    txtRegFastPhone,
                    userIdentificationCol,
                    phoneIdentificationSpinner,
                    btnConsultar
                );
            }
            catch (Exception e)
            {
                System.Console.WriteLine("textChangeEditText Exception : " + e.Message);
            }
        }

        public void ShowLoading()
        {
            LoadingDialog.ViewDialogoLoading(this);
        }

        public void HideLoading()
        {
            LoadingDialog.CloseDialogoLoading();
        }

        /// <summary>
        /// The loading dialog opens before any service call, and the finally block closes it
        /// whichever path is taken.
        /// </summary>
        public async Task PressButtonAndCallServicePreRegister()
        {
            bool userWhitEmail = false;
            bool userWhitPhone = false;
            LoadingDialog.ViewDialogoLoading(this);
            try
            {
            string selectedTypeDocument = userIdentificationCol.SelectedItem.ToString();
            // The document id sent to the account service is type and number joined by a hyphen,
            // e.g. "CC" and "123456" give "CC-123456".
            var cc = selectedTypeDocument + "-" +txtCedula.Text;
            // An empty email skips its check, so userWhitEmail stays false; the phone check below
            // works the same way.
            if (!string.IsNullOrEmpty(txtRegistFastEmail.Text))
            {
                var request = GetUserAccountsRequest(txtRegistFastEmail.Text, cc, "CO");
                userWhitEmail = await ValidateUserData(request);
            }
            
            if(!string.IsNullOrEmpty(txtRegFastPhone.Text))
            {
                // The account lookup uses the number with the spinner's prefix attached, while the
                // client-info lookups below pass the raw field text.
                var phoneNumber = Composemobileprefix(phoneIdentificationSpinner, txtRegFastPhone.Text);
                var request = GetUserAccountsRequest(phoneNumber, cc, "CO");
                userWhitPhone = await ValidateUserData(request);
            }
            // These shared flags are cleared on every press, so results from an earlier attempt
            // cannot carry over into the next step.
            DataManager.isEmailClientInfo = false;
            DataManager.isPhoneClientInfo = false;
            DataManager.isGetClienInfo = false;
            DataManager.isPhoneGetClienInfo = false;
            DataManager.isMailGetClienInfo = false;
            DataManager.ClientInfoResponse = null;

            // Only when neither the email nor the phone matched an existing account does
            // registration continue; otherwise the existing-user dialog is shown.
            if (!userWhitPhone && !userWhitEmail)
            {
                DataManager.CCgetClienInfo = selectedTypeDocument;
                DataManager.CCNumbergetClienInfo = txtCedula.Text;

                // Two lookups run concurrently: the first passes only the email, the second only
                // the phone. WhenAll waits for both and returns their results in the same order.
                var listInterstorage = new List<Task<ServiceResponse>>();
                listInterstorage.Add(UserBusinessFacade.Instance.GetClientInfo(selectedTypeDocument, txtCedula.Text, txtRegistFastEmail.Text, ""));
                listInterstorage.Add(UserBusinessFacade.Instance.GetClientInfo(selectedTypeDocument, txtCedula.Text, "", txtRegFastPhone.Text));

                var results = await Task.WhenAll(listInterstorage);

                if (results[0].Success || results[1].Success)
                {
                    
                    DataManager.isGetClienInfo = true;
                    // The email result is applied first, so its body wins; the phone body below
                    // fills ClientInfoResponse only when the email lookup did not succeed.
                    if (results[0].Success)
                    {
                        var responseJson = JsonConvert.SerializeObject(results[0].ResponseBody);
                        ResponseClientInfo responseClientInfo = JsonConvert.DeserializeObject<ResponseClientInfo>(responseJson);
                        DataManager.ClientInfoResponse = responseClientInfo.Body;
                        DataManager.isEmailClientInfo = true;
                        DataManager.isPhoneGetClienInfo = txtRegistFastEmail.Text == responseClientInfo.Body.Email;
                    }

                    if (results[1].Success)
                    {
                        var responseJson = JsonConvert.SerializeObject(results[1].ResponseBody);
                        ResponseClientInfo responseClientInfo = JsonConvert.DeserializeObject<ResponseClientInfo>(responseJson);
                        DataManager.isPhoneClientInfo = true;
                        if (DataManager.ClientInfoResponse == null)
                        {
                            DataManager.ClientInfoResponse = responseClientInfo.Body;
                        }
                        DataManager.isMailGetClienInfo = txtRegistFastEmail.Text == responseClientInfo.Body.Email;
                    }
                   
                }
                else
                {
                    // When both lookups fail, the raw phone and email are stored instead so the
                    // next step still has the user's input.
                    DataManager.PhonegeClienInfo = txtRegFastPhone.Text;
                    DataManager.MailgeClienInfo = txtRegistFastEmail.Text;
                }
                // Navigation happens whether or not either client-info lookup succeeded.
                NavigateToRegistrationFastTwo();
            }
            else
            {
                userExisting();
            }
            }
            finally
            {
                // The loading dialog is closed on normal completion and when an awaited call throws.
                LoadingDialog.CloseDialogoLoading();
            }
        }

        /// <summary>
        /// Returns true only when the service succeeds and reports exactly one account; zero or
        /// several accounts, or a failed call, give false. The untyped ResponseBody is converted by
        /// serializing it and deserializing into the typed model. Each successful call overwrites
        /// DataManager.UserAccounts, so when both checks run, the phone result replaces the email
        /// result.
        /// </summary>
        private async Task<bool> ValidateUserData(GetUserAccountsRequest request)
        {
            var response = await UserBusinessFacade.Instance.GetUserAccounts(
                        request,
                        "CO",
                        FirebaseRemoteConfigValues.EncryptionKeyUat);
            if (response.Success)
            {
                var responseJson = JsonConvert.SerializeObject(response.ResponseBody);
                GetUserAccountsResponse responsePreRegister = JsonConvert.DeserializeObject<GetUserAccountsResponse>(responseJson);
                DataManager.UserAccounts = responsePreRegister;
                return responsePreRegister.Users.Length == 1;
            }

            return false;
        }

        private  void userExisting()
        {
            registrationFastPresenter.ShowInfoDialog(this);
        }

        /// <summary>
        /// The username slot takes either the email or the prefixed phone number, depending on the
        /// caller.
        /// </summary>
        private GetUserAccountsRequest GetUserAccountsRequest(string txtRegistFastEmail, string cc, string CO)
        {
            GetUserAccountsRequest getUserAccountsRequest = new GetUserAccountsRequest
            {
                username = txtRegistFastEmail,
                personalId = cc,
                personalIdCountry = CO
            };
            return getUserAccountsRequest;
        }
        public void NavigateToNormalRegistration()
        {
            var registration = new Intent(this, typeof(CheckInActivity));
            Navigate(registration);
        }

        public void NavigateToLogin()
        {
            var login = new Intent(this, typeof(LoginActivity));
            Navigate(login);
        }

        /// <summary>
        /// Expects the selected item to hold at least one comma, with the prefix after the first
        /// comma; an item without a comma makes the index lookup throw. For a hypothetical item
        /// "Name,(+57)" and number "3001234567", the prefix is "+57" and the result is
        /// "+573001234567".
        /// </summary>
        private string Composemobileprefix(MaterialSpinner phoneidentificationspinner, string phonenumber)
        {
            string prefix = "";
            string phoneidspinnerselected = phoneidentificationspinner.SelectedItem.ToString();
            string[] arrayphonespinner = phoneidspinnerselected.Split(",");
            string mobileprefix = arrayphonespinner[1];
            mobileprefix = mobileprefix.Replace("(", "");
            mobileprefix = mobileprefix.Replace(")", "");
            prefix = mobileprefix + phonenumber;
            return prefix.Trim();
        }

        public void NavigateToRegistrationFastTwo()
        {
            var registrationfasttwoactivity= new Intent(this, typeof(RegistrationFastTwoActivity));
            Navigate(registrationfasttwoactivity);
        }
        private void Navigate(Intent intent)
        {
            this.StartActivity(intent);
        }
        /// <summary>
        /// Fills the document-type spinner from a string-array resource; SelectedItem.ToString()
        /// then returns the entry's text, and the validators and the document id use that text.
        /// </summary>
        private void UserIdentificationSpinner(MaterialSpinner Spinner)
        {
            var adapter = ArrayAdapter.CreateFromResource(this, Resource.Array.user_identification_array, Android.Resource.Layout.SimpleSpinnerItem);
            adapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
            Spinner.Adapter = adapter;
        }
        /// <summary>
        /// The phone prefix spinner's entries must follow the comma-separated format that
        /// Composemobileprefix parses.
        /// </summary>
        private void LoadPhoneIdentificationSpinner(MaterialSpinner Spinner)
        {
            var adapter = ArrayAdapter.CreateFromResource(this, Resource.Array.phoneidentification_array, Android.Resource.Layout.SimpleSpinnerItem);
            adapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
            Spinner.Adapter = adapter;
        }
    }
}
