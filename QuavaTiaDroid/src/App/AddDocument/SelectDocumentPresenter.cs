/*
 * Runs the logic behind the add-document screen as one lazily created shared instance. It
 * validates the typed number against the chosen country and type, toggles the finish button's look
 * and enabled state, and submits the number. Submission reads the stored account info. When that
 * info is present, it builds a request with a country code and a possibly prefixed or reformatted
 * number, sends it, and shows either a success dialog leading to the main screen or an error
 * dialog. When no account info is stored, it looks the account up by session username and saves it
 * instead. Each service response first goes through SSLExceptionManagerCore, which may take over
 * the screen.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Graphics;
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
using Data.models.Session;
using Data.services.Base;
using QuavaTia.Droid.App.Dialogs;
using QuavaTia.Droid.App.SSLExceptionManager;
using QuavaTia.Droid.App.Utils;
using QuavaTia.Droid.Modules.Firebase;
using QuavaTia.Droid.Modules.Main;
using QuavaTia.Droid.Modules.Utils;
using LoadingDialog = QuavaTia.Droid.App.Dialogs.LoadingDialog;
using FR.Ganfra.Materialspinner;
using Google.Android.Material.TextField;
using Newtonsoft.Json;
using static Android.App.ActionBar;
using Retrieve = Data.models.Response.User.Retrieve;

namespace QuavaTia.Droid.App.AddDocument
{
    public class SelectDocumentPresenter
    {
        private static SelectDocumentPresenter instance;
        /// <summary>
        /// Created on first access and then reused by every caller, so it holds no per-screen
        /// state; all views arrive as arguments.
        /// </summary>
        public static SelectDocumentPresenter Instance
        {
            get
            {
                if (instance == null)
                    instance = new SelectDocumentPresenter();
                return instance;
            }
        }

        public async Task PressButtonAndCallService(Activity activity, EditText txtNewDocument, string country, string document, Button btnAddDocumentFinish)
        {
            // Blocks repeated taps while the request runs; the button is re-enabled after either
            // branch completes.
            btnAddDocumentFinish.Enabled = false;

            LoadingDialog.ViewDialogoLoading(activity);
            var addPersonalIdRequest = CreateAddPersonalIdRequest(country, txtNewDocument.Text, document);
            // The first stored AccountInfo supplies the id sent with the request, and whether one
            // exists decides which branch runs.
            var session = DataManager.RealmInstance.All<Data.models.Response.User.Retrieve.AccountInfo>().FirstOrDefault();
            if (session != null)
            {
                var response = await BusinessBase<UserBusinessFacade>.Instance.AddPersonalId(addPersonalIdRequest, session.evvanixId);
                // A true result means the SSL manager has already shown its own dialog or screen,
                // so this flow only closes the loader and stops.
                if (await SSLExceptionManagerCore.RetrieveResponse(response)) { LoadingDialog.CloseDialogoLoading(); return; }

                if (response.Success)
                {
                    // ResponseBody is round-tripped through JSON to turn the untyped body into
                    // VerifyOTPResponse. Its success flag is checked separately from the
                    // transport-level response.Success.
                    var responseJson = JsonConvert.SerializeObject(response.ResponseBody);
                    var AddPersonalIdResponse = JsonConvert.DeserializeObject<VerifyOTPResponse>(responseJson);

                    if (AddPersonalIdResponse.success)
                    {
                        LoadingDialog.CloseDialogoLoading();
                        var dialog = new Dialog(activity, Resource.Style.DialogFullscreen);
                        dialog.SetContentView(Resource.Layout.added_documentfinish);
                        // Not cancelable, so the close button, which also navigates to
                        // MainActivity with the invoices menu id, is the way out.
                        dialog.SetCancelable(false);
                        var txtDocumentNumber = dialog.FindViewById<TextView>(Resource.Id.txtDocumentNumber);
                        var btnCloseDocumentNumber = dialog.FindViewById<Button>(Resource.Id.btnCloseDocumentNumber);
                        txtDocumentNumber.Text = activity.Resources.GetString(Resource.String.activity_selectDocument_lbl_identification_success);
                        btnCloseDocumentNumber.Click += (a, b) =>
                        {
                            dialog.Dismiss();

                            Intent intent = new Intent(activity, typeof(MainActivity));
                            intent.PutExtra("Fragment", Resource.Id.nav_invoices);
                            activity.StartActivity(intent);
                        };
                        dialog.Window.SetStatusBarColor(Color.Transparent);
                        dialog.Show();
                    }
                    else
                    {
                        LoadingDialog.CloseDialogoLoading();
                        ValidationAndroid.ShowErrorMessage(ValidationAndroid.GetResponseErrorMessage(response), activity);
                    }
                }
                else
                {
                    LoadingDialog.CloseDialogoLoading();
                    // The failure message text picks the dialog: Conflict and Forbidden each get
                    // their own ID-card message, and any other text gets the invalid-data one.
                    switch (response.Message)
                    {
                        case "Conflict":
                            MessageActionDismissDialog.ViewDialog(activity, CommonsConstantsCO.MESSAGE_DIALOG_IDCARD_CONFLICT);
                            break;
                        case "Forbidden":
                            MessageActionDismissDialog.ViewDialog(activity, CommonsConstantsCO.MESSAGE_DIALOG_IDCARD_ALREADY_EXISTS);
                            break;
                        default:
                            MessageActionDismissDialog.ViewDialog(activity, CommonsConstantsCO.MESSAGE_DIALOG_INVALIDDATA);
                            break;
                    }
                }
            }
            else
            {
                LoadingDialog.CloseDialogoLoading();
                // With no account info stored, the ID is not sent on this pass. The account is
                // looked up by username with empty personal-id fields for country CO.
                var request = GetEvvanixIdRequest();
                var response = await BusinessBase<UserBusinessFacade>.Instance.SearchAccountInfo(request, "CO", FirebaseRemoteConfigValues.EncryptionKeyUat);
                if (await SSLExceptionManagerCore.RetrieveResponse(response)) { LoadingDialog.CloseDialogoLoading(); return; }

                if (response.Success)
                {
                    var responseJson = JsonConvert.SerializeObject(response.ResponseBody);
                    var searchAccountInfo = JsonConvert.DeserializeObject<Retrieve.SearchAccountResponse>(responseJson);
                    // Only the first returned account is saved, under country CO.
                    ValidationUtility.SaveAccountInfo(searchAccountInfo.accounts[0],"CO");
                }
                else
                {
                    ValidationAndroid.ShowErrorMessage(ValidationAndroid.GetResponseErrorMessage(response), activity);
                }
            }
            btnAddDocumentFinish.Enabled = true;
        }

        /// <summary>
        /// Called on each text change. The fourth argument, which the activity fills with the
        /// selected type, decides emptiness: with no type text, the error is hidden and the button
        /// is left unchanged. Otherwise the typed number is checked against the country and the
        /// spinner's current item. Failure shows the error and disables the button; success hides
        /// the error and lets CheckColorButton decide.
        /// </summary>
        public void TxtCheckUserIdentificationValidate(Activity activity, string country, string documentNumber, string txtCheckUserIdentification, TextInputLayout tilCheckInUserIdentification, MaterialSpinner userIdentificationType, Button btnAddDocumentFinish)
        {
            var modifiedIdentificationNumber = $"{txtCheckUserIdentification.Trim()}";
            if (modifiedIdentificationNumber.Length == 0)
            {
                hideIdentificationError(activity, tilCheckInUserIdentification);
                return;
            }

            // Uses the spinner's SelectedItem rather than the passed-in type string.
            string documentType = userIdentificationType.SelectedItem.ToString();
            if (!TransverseUtilitiesAndroid.AddPersonalIdValidations(country, documentType, documentNumber))
            {
                string messageError = activity.Resources.GetString(Resource.String.activity_login_CheckInUserIndentification_incorrect);
                showIdentificationError(activity, tilCheckInUserIdentification, messageError);
                disableNextButton(activity, btnAddDocumentFinish);
            }
            else
            {
                hideIdentificationError(activity, tilCheckInUserIdentification);
                CheckColorButton(activity, btnAddDocumentFinish, country, documentType, documentNumber);
            }
        }

        /// <summary>
        /// Enables the button only when country, type and number are all non-empty and pass the
        /// same AddPersonalIdValidations check; it returns true on both paths.
        /// </summary>
        public bool CheckColorButton (Activity activity, Button btnCheckInNext, string country, string documentType, string documentNumer)
        {
            if (string.IsNullOrEmpty(country) is false && string.IsNullOrEmpty(documentType) is false && string.IsNullOrEmpty(documentNumer) is false &&
                TransverseUtilitiesAndroid.AddPersonalIdValidations(country, documentType, documentNumer))
            {
                enableNextButton(activity, btnCheckInNext);
            }
            else
            {
                disableNextButton(activity, btnCheckInNext);
            }
            return true;
        }

        /// <summary>
        /// Sets background, text colour and Enabled together, so the button's look matches its
        /// state.
        /// </summary>
        private void enableNextButton(Context context, Button btnCheckInNext)
        {
            btnCheckInNext.Background = context.Resources.GetDrawable(Resource.Drawable.buttonPrimaryCorner);
            btnCheckInNext.SetTextColor(context.Resources.GetColor(Resource.Color.white));
            btnCheckInNext.Enabled = true;
        }

        /// <summary>
        /// Mirror of enableNextButton: disabled drawable, disabled text colour and Enabled false,
        /// applied together.
        /// </summary>
        private void disableNextButton(Context context, Button btnCheckInNext)
        {
            btnCheckInNext.Background = context.Resources.GetDrawable(Resource.Drawable.buttonDisablePrimaryCorner);
            btnCheckInNext.SetTextColor(context.Resources.GetColor(Resource.Color.disablePrimaryButtonColor));
            btnCheckInNext.Enabled = false;
        }

        /// <summary>
        /// Clears any previous error before setting the new message, then enables the error display
        /// with its text colour.
        /// </summary>
        private void showIdentificationError(Context context, TextInputLayout tilCheckInUserIdentification, string message)
        {
            tilCheckInUserIdentification.Error = null;
            tilCheckInUserIdentification.Error = message;
            tilCheckInUserIdentification.ErrorEnabled = true;
            tilCheckInUserIdentification.SetErrorTextColor(ContextCompat.GetColorStateList(context.ApplicationContext, Resource.Color.colorCorrectPassword));
        }

        /// <summary>
        /// Clearing Error and turning ErrorEnabled off removes both the message and the space
        /// reserved for it.
        /// </summary>
        private void hideIdentificationError(Context context, TextInputLayout tilCheckInUserIdentification)
        {
            tilCheckInUserIdentification.Error = null;
            tilCheckInUserIdentification.ErrorEnabled = false;
            tilCheckInUserIdentification.SetErrorTextColor(ContextCompat.GetColorStateList(context.ApplicationContext, Resource.Color.colorErrorPassword));
        }

        /// <summary>
        /// Builds the account lookup from the first stored UserSession's username, leaving the
        /// personal id and its country empty.
        /// </summary>
        private static GetUserAccountsRequest GetEvvanixIdRequest()
        {
            var session = DataManager.RealmInstance.All<UserSession>().FirstOrDefault();
            var request = new GetUserAccountsRequest
            {
                username = session.Username,
                personalId = "",
                personalIdCountry = ""
            };
            return request;
        }
        /// <summary>
        /// Maps the upper-cased country name to a two-letter code and normalises the number for CO
        /// and CL. Names without a case, including PERÚ, leave the code empty and the number
        /// unchanged.
        /// </summary>
        private static AddPersonalIdRequest CreateAddPersonalIdRequest(string country, string newDocument, string document)
        {
            var countryAbbreviation = "";
            switch (country)
            {
                case "CHILE":
                    countryAbbreviation = "CL";
                    break;
                case "COLOMBIA":
                    countryAbbreviation = "CO";
                    break;
                case "BRASIL":
                    countryAbbreviation = "BR";
                    break;
                case "ARGENTINA":
                    countryAbbreviation = "AR";
                    break;
                case "ITALIA":
                    countryAbbreviation = "IT";
                    break;
                case "ESPAÑA":
                    countryAbbreviation = "ES";
                    break;
                case "RUMANÍA":
                    countryAbbreviation = "RO";
                    break;
            }

            // Colombian numbers get a type prefix from the first pattern that matches, so order
            // matters: all-digit numbers of 6-8 or 10 characters are caught as CC before the
            // broader word-character CE test. Examples: 12345678 becomes CC-12345678, AB12345
            // becomes CE-AB12345, 12345678901 becomes NUIP-12345678901, and 900.123.456-7 becomes
            // NIT-900.123.456-7. Anything else is sent without a prefix.
            if (countryAbbreviation == "CO")
            {
                if (Regex.IsMatch(newDocument, "^(\\d{6,8}|\\d{10})$"))
                {
                    newDocument = "CC-" + newDocument;
                }
                else if (Regex.IsMatch(newDocument, "^(\\w{6,8}|\\w{10})$"))
                {
                    newDocument = "CE-" + newDocument;
                }
                else if (Regex.IsMatch(newDocument, "^(\\w{10}|\\d{11})$"))
                {
                    newDocument = "NUIP-" + newDocument;
                }
                else if (Regex.IsMatch(newDocument, "^\\d{3}\\.\\d{3}\\.\\d{3}\\-\\d{1}"))
                {
                    newDocument = "NIT-" + newDocument;
                }
            }
            else if (countryAbbreviation == "CL")
            {
                if (!newDocument.Contains("-"))
                {
                    var verify = newDocument.Substring(newDocument.Length - 1);
                    newDocument = newDocument.Substring(0, newDocument.Length - 1) + "-" + verify;
                }
            }

            // The number travels as a single personalId claim inside one attribute entry tagged
            // with the country code.
            var updateRequest = new AddPersonalIdRequest
            {
                attributes = new[]
                {
                    new UserAttributes
                    {
                        country = countryAbbreviation,
                        claims = new []
                        {
                            new Claim
                            {
                                name = "personalId",
                                value = newDocument
                            }
                        }
                    }
                }
            };
            return updateRequest;
        }

        /// <summary>
        /// Length-only toggle with no country or type check: more than six characters enables the
        /// button. Seven characters enable it; six disable it.
        /// </summary>
        public void TextChangeEditText(Activity activity, EditText txtNewDocument, Button btnAddDocumentFinish)
        {
            if (txtNewDocument.Text.Length > 6)
            {
                btnAddDocumentFinish.Background = activity.Resources.GetDrawable(Resource.Drawable.buttonPrimaryCorner);
                btnAddDocumentFinish.SetTextColor(activity.Resources.GetColor(Resource.Color.white));
                btnAddDocumentFinish.Enabled = true;
            }
            else
            {
                btnAddDocumentFinish.Background = activity.Resources.GetDrawable(Resource.Drawable.buttonDisablePrimaryCorner);
                btnAddDocumentFinish.SetTextColor(activity.Resources.GetColor(Resource.Color.disablePrimaryButtonColor));
                btnAddDocumentFinish.Enabled = false;
            }
        }
    }
}
