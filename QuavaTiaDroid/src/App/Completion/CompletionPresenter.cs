/*
 * Drives a sign-up completion form: it checks fields as the user types, shows or clears inline
 * errors, and enables the next button only when every field and both checkboxes pass. On submit,
 * ClickToRegisterNext writes the document, email and phone into the shared static DataManager and
 * builds a migration body from them. GetUserAccounts then looks up existing accounts twice, first
 * by email and then by phone, each paired with the document number. Only when neither lookup
 * returns a user flagged isEvvanixId does it send a mobile OTP, request a status change and open
 * VerifyCheckInActivity. The static helpers read DataManager, so its values must be stored before
 * they are called.
 */
using Android.App;
using Android.Content;
using Android.Widget;
using AndroidX.Core.Content;
using Bussiness.Base;
using Bussiness.Facade;
using Common.functions;
using Common_Android.CrossSectionalComponents.CrossComponents;
using Common_Android.CrossSectionalComponents.CrossViewControllers;
using Data.models.Request.User.Create;
using Data.models.Request.User.Update;
using Data.models.Response.User.Create;
using Data.services.Result;
using QuavaTia.Droid.App.Dialogs;
using QuavaTia.Droid.App.Register;
using QuavaTia.Droid.App.SSLExceptionManager;
using QuavaTia.Droid.App.Utils;
using QuavaTia.Droid.Modules.Firebase;
using FR.Ganfra.Materialspinner;
using Google.Android.Material.TextField;
using Newtonsoft.Json;
using Plugin.Connectivity;
using Plugin.CurrentActivity;
using System;
using System.Text;
using System.Threading.Tasks;

namespace QuavaTia.Droid.App.Completion
{
    public class CompletionPresenter
    {
        /// <summary>
        /// Created on the first read of Intance; every later read returns that same object.
        /// </summary>
        private static CompletionPresenter instance;
        public static CompletionPresenter Intance
        {
            get
            {
                if (instance == null)
                {
                    instance = new CompletionPresenter();
                }
                return instance;
            }
        }
        /// <summary>
        /// Runs the loading dialog and keeps the finish button disabled while the account lookup is
        /// awaited. Being async void, callers cannot await it. DocumentNumber gets the type as a
        /// prefix unless the number is a NIT: type "CC" and number "123" give "CC-123", while a NIT
        /// is stored as typed.
        /// </summary>
        public async void ClickToRegisterNext(Activity activity, EditText txtCheckInUsername, EditText txtCheckInFirstName, EditText txtCheckInFirstSurname, EditText txtCheckInEmail, EditText txtCheckInPhone, MaterialSpinner documentTypeSpinner, EditText documentNumber, MaterialSpinner phoneidentificationspinner, Button btnCheckInFinish)
        {
            // The spinner's item text serves as the document type code.
            // TxtCheckUserIdentificationValidate later compares that same text with "CE", "CC",
            // "NUIP" and "NIT".
            string documentType = documentTypeSpinner.SelectedItem.ToString();

            LoadingDialog.ViewDialogoLoading(activity);
            btnCheckInFinish.Enabled = false;

            // rutina para almacenar el username
            if (!TransverseUtilitiesAndroid.isNit(documentNumber.Text))
            {
                DataManager.DocumentNumber = documentType + '-' + documentNumber.Text;
            }
            else
            {
                DataManager.DocumentNumber = documentNumber.Text;
            }

            DataManager.DocumentType = documentType;
            DataManager.Email = txtCheckInEmail.Text;
            // For a spinner item whose text is "Colombia,(+57)" and a typed number "3001234567",
            // Composemobileprefix returns "+573001234567".
            DataManager.Phone = Composemobileprefix(phoneidentificationspinner, txtCheckInPhone.Text);
            // Must come after the DataManager writes above. CreateMigrationAccountBody reads
            // DocumentNumber, Email and Phone from DataManager, not from its parameters.
            DataManager.MigrationAccountBody = CreateMigrationAccountBody("CO", txtCheckInFirstName.Text, txtCheckInFirstSurname.Text);

            // When the device is offline, GetUserAccounts returns without doing anything. The
            // button is re-enabled and the dialog closed below without any message.
            await GetUserAccounts("CO", activity);

            btnCheckInFinish.Enabled = true;
            LoadingDialog.CloseDialogoLoading();
        }

        /// <summary>
        /// Chains up to three calls: an email lookup, a phone lookup and a status change. Each one
        /// runs only if the one before succeeded and found no flagged user. When the device has no
        /// connection, nothing is sent and nothing is shown.
        /// </summary>
        private static async Task GetUserAccounts(string countryCode, Activity activity)
        {
            if (CrossConnectivity.Current.IsConnected)
            {
                var requestBody = GetUserAccountsRequest(DataManager.Email, DataManager.DocumentNumber, countryCode);

                // The country "CO" and the remote-config key go into every lookup. The request
                // body comes from the email and document number stored in DataManager.
                var facaderesponse = await BusinessBase<UserBusinessFacade>.Instance.GetUserAccounts(requestBody, "CO", FirebaseRemoteConfigValues.EncryptionKeyUat);
                var getUserAccounts = facaderesponse;

                // RetrieveResponse is awaited; when it returns true the response
                // has been handled there, so the loading dialog is closed and nothing else runs.
                if (await SSLExceptionManagerCore.RetrieveResponse(facaderesponse, false)) { LoadingDialog.CloseDialogoLoading(); return; };

                if (getUserAccounts.Success)
                {
                    // ResponseBody is serialized and then deserialized again to turn it into the
                    // typed GetUserAccountsResponse.
                    var responseString = JsonConvert.SerializeObject(getUserAccounts.ResponseBody);
                    var accounts = JsonConvert.DeserializeObject<GetUserAccountsResponse>(responseString);
                    // Stored for later screens. The phone lookup below overwrites it, so after a
                    // second lookup it holds the phone-based result.
                    DataManager.UserAccounts = accounts;

                    bool exists = false;

                    // Any single user flagged isEvvanixId blocks the flow. An empty Users list
                    // leaves exists false and moves on to the phone lookup.
                    foreach (var user in accounts.Users)
                    {
                        if (user.isEvvanixId)
                        {
                            exists = true;
                        }
                    }

                    if (!exists)
                    {
                        exists = false;
                        // Same document number, but the stored phone, with its prefix, is used as
                        // the username in place of the email.
                        requestBody = GetUserAccountsRequest(DataManager.Phone, DataManager.DocumentNumber, countryCode);

                        var facaderesponse2 = await BusinessBase<UserBusinessFacade>.Instance.GetUserAccounts(requestBody, "CO", FirebaseRemoteConfigValues.EncryptionKeyUat);
                        getUserAccounts = facaderesponse2;

                        if (await SSLExceptionManagerCore.RetrieveResponse(facaderesponse2, false)) { LoadingDialog.CloseDialogoLoading(); return; };

                        if (getUserAccounts.Success)
                        {
                            responseString = JsonConvert.SerializeObject(getUserAccounts.ResponseBody);
                            accounts = JsonConvert.DeserializeObject<GetUserAccountsResponse>(responseString);
                            DataManager.UserAccounts = accounts;

                            // Same check as the email lookup: any user flagged isEvvanixId marks
                            // the phone as already taken.
                            foreach (var user in accounts.Users)
                            {
                                if (user.isEvvanixId)
                                {
                                    exists = true;
                                }
                            }

                            if (!exists)
                            {
                                // The OTP goes out, tagged "MIGRATION", before the status change
                                // request is built and sent.
                                await ValidationAndroid.sendMobileOTP(activity, "MIGRATION", false);

                                var body = CreateChangeStatusRequest();

                                // The request body is built from DataManager.DocumentNumber by
                                // CreateChangeStatusRequest.
                                var changeStatusResponse = await BusinessBase<UserBusinessFacade>.Instance.ChangeStatus(body);

                                if (await SSLExceptionManagerCore.RetrieveResponse(changeStatusResponse, false)) { LoadingDialog.CloseDialogoLoading(); return; };

                                // Only a successful status change opens VerifyCheckInActivity.
                                // When the change fails and RetrieveResponse returned false, this
                                // method shows nothing.
                                if (changeStatusResponse.Success)
                                {
                                    Intent intent = new Intent(activity, typeof(VerifyCheckInActivity));
                                    activity.StartActivity(intent);
                                }
                            }
                            else
                            {
                                MessageActionDismissDialog.ViewDialog(activity, CommonsConstantsCO.MESSAGE_DIALOG_EXISTING_FIELDS);
                            }
                        }
                        else
                        {
                            MessageActionDismissDialog.ViewDialog(activity, CommonsConstantsCO.MESSAGE_DIALOG_INVALIDDATA);
                        }
                    }
                    else
                    {
                        MessageActionDismissDialog.ViewDialog(activity, CommonsConstantsCO.MESSAGE_DIALOG_EXISTING_FIELDS);
                    }
                }
                else
                {
                    ValidationAndroid.ShowErrorMessage(getUserAccounts, activity);
                }
            }
        }

        /// <summary>
        /// Turns the stored DocumentNumber back into a bare username. "CC-123" becomes "123", since
        /// only the segment after the first dash is kept ("CC-12-3" gives "12"). A value that isNit
        /// accepts loses all dashes and dots. Any other value is used unchanged.
        /// </summary>
        private static ChangeStatusRequest CreateChangeStatusRequest()
        {
            var username = DataManager.DocumentNumber;
            if (username.Contains("-") && !TransverseUtilitiesAndroid.isNit(username)) // Personal id
            {
                username = username.Split("-")[1];
            }
            else if (TransverseUtilitiesAndroid.isNit(username))
            {
                username = username.Replace("-", "").Replace(".", "");
            }
            // All fields except username are fixed constants. evvanixID is sent empty.
            var body = new ChangeStatusRequest
            {
                country = "Colombia",
                statusUID = "M2",
                evvanixID = "",
                Subject = "changeStatus",
                MessageId = "App",
                username = username
            };

            return body;
        }

        /// <summary>
        /// isNit on personalId picks the field pair. A NIT fills businessId and businessIdCountry.
        /// Any other value fills personalId and personalIdCountry. The unused pair is left unset.
        /// </summary>
        private static GetUserAccountsRequest GetUserAccountsRequest(string username, string personalId, string personalIdCountry)
        {
            GetUserAccountsRequest body;

            if (TransverseUtilitiesAndroid.isNit(personalId))
            {
                body = new GetUserAccountsRequest
                {
                    username = username,
                    businessId = personalId,
                    businessIdCountry = personalIdCountry
                };
            }
            else
            {
                body = new GetUserAccountsRequest
                {
                    username = username,
                    personalId = personalId,
                    personalIdCountry = personalIdCountry
                };
            }

            return body;
        }
        /// <summary>
        /// Only country "CO" fills the body. For any other code, the empty MigrationAccountBody
        /// created first is returned. The claim name is "businessId" when
        /// DataManager.DocumentNumber passes isNit and "personalId" otherwise, and either way its
        /// value is that full stored string.
        /// </summary>
        private MigrationAccountBody CreateMigrationAccountBody(string country, string firstName, string firstSurname)
        {

            MigrationAccountBody body = new MigrationAccountBody();
            if (country == "CO")
            {
                UserAttributes[] attributes;
                if (TransverseUtilitiesAndroid.isNit(Common.functions.DataManager.DocumentNumber))
                {
                    attributes = new UserAttributes[]
                    {
                            new UserAttributes()
                            {
                                country = country,
                                claims = new Claim[]
                                {
                                    new Claim()
                                    {
                                        name = "businessId",
                                        value = Common.functions.DataManager.DocumentNumber
                                    }
                                }
                            }
                    };
                }
                else
                {
                    attributes = new UserAttributes[]
                    {
                            new UserAttributes()
                            {
                                country = country,
                                claims = new Claim[]
                                {
                                    new Claim()
                                    {
                                        name = "personalId",
                                        value = Common.functions.DataManager.DocumentNumber
                                    }
                                }
                            }
                    };
                }

                // DataManager.UserConsents holds consent JSON, and this class never writes it. Its
                // Consents array sets the size of userConsents, so an empty array yields no
                // consents.
                Consent[] consentsRegister = JsonConvert.DeserializeObject<RetrieveConsentsResponse>(DataManager.UserConsents).Consents;

                UserConsents[] userConsents = new UserConsents[consentsRegister.Length];

                int cont = 0;
                // Each retrieved consent is copied with given = true and a fixed channel and
                // language. cont keeps the output index in step with the foreach.
                foreach (Consent consent in consentsRegister)
                {
                    userConsents[cont] = new UserConsents
                    {
                        id = consent.Id,
                        group = consent.Group,
                        channel = "EVVANIX_APP_COL",
                        language = "es_ES",
                        given = true
                    };
                    cont++;
                }

                Metadata metadata = new Metadata()
                {
                    language = "es_ES",
                    processChannel = "EVVANIX_APP_COL"
                };

                body = new MigrationAccountBody
                {
                    email = Common.functions.DataManager.Email,
                    password = "",
                    firstName = firstName,
                    phoneNumber = Common.functions.DataManager.Phone,
                    lastName = firstSurname,
                    countryCode = country,
                    attributes = attributes,
                    consents = userConsents,
                    metadata = metadata,
                    token = Common.functions.DataManager.MigrationToken
                };
            }
            return body;
        }

        /// <summary>
        /// Enables next only when all seven checks pass. Both names need at least two characters
        /// after trimming, so " A " fails. When any check fails, only the phone field's error state
        /// is refreshed before the button is disabled.
        /// </summary>
        public void TextChangeEditText(Activity activity, EditText txtCheckInFirstName, EditText txtCheckInFirstSurname, EditText txtCheckInUserIdentification, EditText txtCheckInEmail, EditText txtCheckInPhone, Button btnCheckInNext, CheckBox termsAnCondition, CheckBox privacy, MaterialSpinner userIdentificationType, MaterialSpinner phoneidentificationspinner, TextInputLayout tilCheckInPhone)
        {
            string UserIdTypeValue = userIdentificationType.SelectedItem.ToString();

            // Phone here goes through ValidatePhonesCO, without the spinner prefix, while the
            // inline phone error uses ValidatePhonesCOwithoutPrefix together with the spinner
            // text. The two checks can disagree.
            if (txtCheckInFirstName.Text.Trim().Length >= 2 && txtCheckInFirstSurname.Text.Trim().Length >= 2 && TransverseUtilitiesAndroid.DocumentNumberIsValidCO(UserIdTypeValue, txtCheckInUserIdentification.Text) && TransverseUtilitiesAndroid.ValidateEmail(txtCheckInEmail.Text) && TransverseUtilitiesAndroid.ValidatePhonesCO(txtCheckInPhone.Text) && termsAnCondition.Checked && privacy.Checked)
            {
                enableNextButton(activity, btnCheckInNext);
            }
            else
            {
                TxtCheckInPhoneValidate(activity, txtCheckInPhone.Text, tilCheckInPhone, phoneidentificationspinner);
                disableNextButton(activity, btnCheckInNext);
            }
        }

        private void enableNextButton(Context context, Button btnCheckInNext)
        {
            // The background, text colour and Enabled all change together. disableNextButton
            // reverses all three.
            btnCheckInNext.Background = context.Resources.GetDrawable(Resource.Drawable.rgb_primary_button);
            btnCheckInNext.SetTextColor(context.Resources.GetColor(Resource.Color.RGBSecondaryButtonForegroundEVVANIX));
            btnCheckInNext.Enabled = true;
        }

        private void disableNextButton(Context context, Button btnCheckInNext)
        {
            btnCheckInNext.Background = context.Resources.GetDrawable(Resource.Drawable.rgb_button_grey);
            btnCheckInNext.SetTextColor(context.Resources.GetColor(Resource.Color.RGBPrimaryButtonForegroundEVVANIX));
            btnCheckInNext.Enabled = false;
        }

        /// <summary>
        /// Splits the spinner text on commas and takes the second part, so item text with no comma
        /// makes prefixarray[1] throw. Parentheses are removed and the phone number is appended.
        /// Only the ends of the whole result are trimmed, so inner spaces stay.
        /// </summary>
        private string Composemobileprefix(MaterialSpinner phoneidentificationspinner, string phonenumber)
        {
            string mobileprefix = "";
            string prefix = phoneidentificationspinner.SelectedItem.ToString();
            string[] prefixarray = prefix.Split(",");
            string countryprefix = prefixarray[1];
            countryprefix = countryprefix.Replace("(", "");
            countryprefix = countryprefix.Replace(")", "");
            mobileprefix = countryprefix + phonenumber;
            return mobileprefix.Trim();
        }
        /// <summary>
        /// Refreshes the inline error of all five fields at once. Each validator treats an empty
        /// field as valid, so fields the user has not touched stay free of errors.
        /// </summary>
        public void EditTextMessageValidation(Activity activity, EditText txtCheckInFirstName, TextInputLayout tilCheckInFirstName, EditText txtCheckInFirstSurname, TextInputLayout tilCheckInFirstSurname, EditText txtUserIdentification, TextInputLayout tilCheckUserIdentification, EditText txtCheckInEmail, TextInputLayout tilCheckInEmail, EditText txtCheckInPhone, TextInputLayout tilCheckInPhone, MaterialSpinner phoneidentificationspinner, MaterialSpinner identificationSpinner)
        {
            TxtCheckInNameValidate(activity, txtCheckInFirstName.Text, tilCheckInFirstName);
            TxtCheckInSurNameValidate(activity, txtCheckInFirstSurname.Text, tilCheckInFirstSurname);
            TxtCheckUserIdentificationValidate(activity, txtUserIdentification.Text, tilCheckUserIdentification, identificationSpinner);
            TxtCheckInEmailValidate(activity, txtCheckInEmail.Text, tilCheckInEmail);
            TxtCheckInPhoneValidate(activity, txtCheckInPhone.Text, tilCheckInPhone, phoneidentificationspinner);
        }
        private void TxtCheckInNameValidate(Activity activity, string txtCheckInFirstName, TextInputLayout tilCheckInFirstName)
        {
            // A trimmed length of 0 or at least 2 counts as valid. Only a single character, such
            // as "J", shows the error.
            if (txtCheckInFirstName.Trim().Length >= 2 || txtCheckInFirstName.Trim().Length == 0)
            {
                tilCheckInFirstName.Error = null;
                tilCheckInFirstName.ErrorEnabled = false;
                tilCheckInFirstName.SetErrorTextColor(ContextCompat.GetColorStateList(activity.ApplicationContext, Resource.Color.primaryGrey));
            }
            else
            {
                // Error is cleared before the new message is set, so the same text is assigned
                // again even when the error is already shown.
                tilCheckInFirstName.Error = null;
                tilCheckInFirstName.Error = "Revisa tu nombre, parece que no está correcto.";
                tilCheckInFirstName.ErrorEnabled = true;
                tilCheckInFirstName.SetErrorTextColor(ContextCompat.GetColorStateList(activity.ApplicationContext, Resource.Color.errorColorCivicoEVVANIX));
            }
        }
        private void TxtCheckInSurNameValidate(Activity activity, string txtCheckInFirstSurname, TextInputLayout tilCheckInFirstSurname)
        {
            // Same rule as the first name: empty or at least two trimmed characters clears the
            // error.
            if (txtCheckInFirstSurname.Trim().Length >= 2 || txtCheckInFirstSurname.Trim().Length == 0)
            {
                tilCheckInFirstSurname.Error = null;
                tilCheckInFirstSurname.ErrorEnabled = false;
                tilCheckInFirstSurname.SetErrorTextColor(ContextCompat.GetColorStateList(activity.ApplicationContext, Resource.Color.primaryGrey));
            }
            else
            {
                tilCheckInFirstSurname.Error = null;
                tilCheckInFirstSurname.Error = "Revisa tu apellido, parece que no está correcto.";
                tilCheckInFirstSurname.ErrorEnabled = true;
                tilCheckInFirstSurname.SetErrorTextColor(ContextCompat.GetColorStateList(activity.ApplicationContext, Resource.Color.errorColorCivicoEVVANIX));
            }
        }
        private void TxtCheckUserIdentificationValidate(Activity activity, string txtCheckUserIdentification, TextInputLayout tilCheckInUserIdentification, MaterialSpinner userIdentificationType)
        {
            // The trimmed text is what gets checked, so a field of only spaces counts as empty and
            // clears the error.
            var document = txtCheckUserIdentification.Trim().ToString();

            if (document.Length == 0)
            {
                hideIdentificationError(activity, tilCheckInUserIdentification);
                return;
            }

            var documentType = userIdentificationType.SelectedItem.ToString();

            // DocumentNumberIsValidCO gets the spinner text as the type and the trimmed number.
            if (!TransverseUtilitiesAndroid.DocumentNumberIsValidCO(documentType, document))
            {
                var message = "";

                // A type other than the four listed leaves message empty, but the error state is
                // still turned on, with no text.
                switch (documentType)
                {
                    case "CE":
                        message = activity.Resources.GetString(Resource.String.CEErrorField);
                        break;
                    case "CC":
                        message = activity.Resources.GetString(Resource.String.CCErrorField);
                        break;
                    case "NUIP":
                        message = activity.Resources.GetString(Resource.String.NUIPErrorField);
                        break;
                    case "NIT":
                        message = activity.Resources.GetString(Resource.String.NITErrorField);
                        break;
                }
                showIdentificationError(activity, tilCheckInUserIdentification, message);
                return;
            }
            hideIdentificationError(activity, tilCheckInUserIdentification);
        }

        private void showIdentificationError(Context context, TextInputLayout tilCheckInUserIdentification, string message)
        {

            // Clears and then sets Error, enables it and applies the error colour.
            // hideIdentificationError resets all of these to the grey, non-error state.
            tilCheckInUserIdentification.Error = null;
            tilCheckInUserIdentification.Error = message;
            tilCheckInUserIdentification.ErrorEnabled = true;
            tilCheckInUserIdentification.SetErrorTextColor(ContextCompat.GetColorStateList(context.ApplicationContext, Resource.Color.errorColorCivicoEVVANIX));
        }

        private void hideIdentificationError(Context context, TextInputLayout tilCheckInUserIdentification)
        {
            tilCheckInUserIdentification.Error = null;
            tilCheckInUserIdentification.ErrorEnabled = false;
            tilCheckInUserIdentification.SetErrorTextColor(ContextCompat.GetColorStateList(context.ApplicationContext, Resource.Color.primaryGrey));
        }
        private void TxtCheckInPhoneValidate(Activity activity, string txtCheckInPhone, TextInputLayout tilCheckInPhone, MaterialSpinner phoneidentificationspinner)
        {
            // The spinner's selected text is passed along with the digits, so the result depends
            // on the chosen prefix. An empty or all-space field counts as valid.
            if (TransverseUtilitiesAndroid.ValidatePhonesCOwithoutPrefix(txtCheckInPhone, phoneidentificationspinner.SelectedItem.ToString()) || txtCheckInPhone.Trim().Length == 0)
            {
                tilCheckInPhone.Error = null;
                tilCheckInPhone.ErrorEnabled = false;
                tilCheckInPhone.SetErrorTextColor(ContextCompat.GetColorStateList(activity.ApplicationContext, Resource.Color.primaryGrey));
            }
            else
            {
                tilCheckInPhone.Error = null;
                // The sample in the message includes the prefix, even though the field is checked
                // by the without-prefix validator.
                tilCheckInPhone.Error = "Revisa el formato del número Ej: +573001234567";
                tilCheckInPhone.ErrorEnabled = true;
                tilCheckInPhone.SetErrorTextColor(ContextCompat.GetColorStateList(activity.ApplicationContext, Resource.Color.errorColorCivicoEVVANIX));
            }
        }
        private void TxtCheckInEmailValidate(Activity activity, string txtCheckInEmail, TextInputLayout tilCheckInEmail)
        {
            // An empty or all-space field clears the error. Any other text must pass
            // ValidateEmail.
            if (TransverseUtilitiesAndroid.ValidateEmail(txtCheckInEmail) || txtCheckInEmail.Trim().Length == 0)
            {
                tilCheckInEmail.Error = null;
                tilCheckInEmail.ErrorEnabled = false;
                tilCheckInEmail.SetErrorTextColor(ContextCompat.GetColorStateList(activity.ApplicationContext, Resource.Color.primaryGrey));
            }
            else
            {
                tilCheckInEmail.Error = null;
                tilCheckInEmail.Error = "Revisa tu correo, parece que no está correcto.";
                tilCheckInEmail.ErrorEnabled = true;
                tilCheckInEmail.SetErrorTextColor(ContextCompat.GetColorStateList(activity.ApplicationContext, Resource.Color.errorColorCivicoEVVANIX));
            }
        }
    }
}
