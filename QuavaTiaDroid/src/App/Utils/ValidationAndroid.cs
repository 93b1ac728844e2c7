/*
 * Drives the password-recovery, username-recovery, username-change and login flows of the Android
 * app, and supplies the text-field filters and message helpers they use. Each flow method shows
 * the loading dialog and calls a UserBusinessFacade service. It lets
 * SSLExceptionManagerCore.RetrieveResponse end the flow early, then rebuilds the typed body by
 * round-tripping ResponseBody through JSON, and finally starts the next activity or shows a
 * dialog. Steps share state through static DataManager fields: resetID, usernames, resetUsername,
 * NewUsername and VerificationID are written by one step and read by the request builders of a
 * later one, so the screens must run in order. Send-OTP calls store the returned verificationId,
 * which VerifyOTPBody, ResetUsername and ChangeUsername then put into their requests.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Widget;
using AndroidX.Core.Content;
using Bussiness.Base;
using Bussiness.Facade;
using Common_Android.CrossSectionalComponents.CrossComponents;
using Common_Android.CrossSectionalComponents.CrossViewControllers;
using Common.functions;
using Data.models;
using Data.models.Request.User.Create;
using Data.models.Request.User.Update;
using Data.models.Response.User.Create;
using Data.models.Response.User.Retrieve;
using Data.models.Response.User.Update;
using Data.models.Session;
using Data.services.Result;
using QuavaTia.Droid.App.AdobeAnalytics;
using QuavaTia.Droid.App.Dialogs;
using QuavaTia.Droid.App.Login;
using QuavaTia.Droid.App.PasswordRecovery;
using QuavaTia.Droid.App.Register;
using QuavaTia.Droid.App.SSLExceptionManager;
using QuavaTia.Droid.App.UsernameRecovery;
using QuavaTia.Droid.Modules.Firebase;
using QuavaTia.Droid.Modules.Main;
using Firebase.Messaging;
using Google.Android.Material.TextField;
using Newtonsoft.Json;
using Plugin.Connectivity;
using Xamarin.Essentials;
using ServiceResponse = Data.services.Result.ServiceResponse;

namespace QuavaTia.Droid.App.Utils
{
    /// <summary>
    /// Has no fields of its own; every flow keeps its state in static DataManager fields and in the
    /// Realm store reached through DataManager.RealmInstance.
    /// </summary>
    public class ValidationAndroid
    {
        /// <summary>
        /// Finds the account behind a typed email or phone and picks one of three endings. A
        /// matching user flagged isEvvanixId gets an OTP and PasswordRecoveryActivity. When only
        /// GetProfile succeeds, the browser reset page opens. Otherwise the no-client popup
        /// appears.
        /// </summary>
        public  static async void NavegationRecoverPassword(Activity activity, string txtLoginUser, bool IsResend)
        {
            LoadingDialog.ViewDialogoLoading(activity);
            // Cleared before the lookup, so resetID holds a value only when this lookup matches a
            // user.
            DataManager.resetID = default;
            DataManager.UserAccounts = new GetUserAccountsResponse();

            // The flags decide the ending: isUID skips the profile lookup, showNextScreen opens
            // the recovery screen, and isProfile suppresses the popup.
            bool isEmail = false;
            bool showNextScreen = false;
            bool isUID = false;
            bool isProfile = false;
            Dialog popUpRecoverPasswordNoCliente = null;

            // Offline, no request is made and no message is shown; the loading dialog only opens
            // and closes.
            if (CrossConnectivity.Current.IsConnected)
            {
                GetUserAccountsRequest request = GetUserAccountsRequest(txtLoginUser);
                ServiceResponse response = await BusinessBase<UserBusinessFacade>.Instance.GetUserAccounts(request, "CO", FirebaseRemoteConfigValues.EncryptionKeyUat);

                // A true result from RetrieveResponse ends the flow; the loading dialog is closed
                // first so it does not stay on screen.
                if (await SSLExceptionManagerCore.RetrieveResponse(response))
                {
                    LoadingDialog.CloseDialogoLoading();
                    return;
                }
                if (response.Success)
                {
                    string responsebody = JsonConvert.SerializeObject(response.ResponseBody);
                    GetUserAccountsResponse body = JsonConvert.DeserializeObject<GetUserAccountsResponse>(responsebody);
                    DataManager.UserAccounts = body;
                    // An empty Users array or a failed lookup leaves isUID false, which leads to
                    // the profile lookup below.
                    if (body.Users.Length > 0)
                    {
                        foreach (User user in body.Users)
                        {
                            // The comparison is exact and case-sensitive against the typed text.
                            // The email branch stores ("EMAIL", text) and IS_EMAIL true; the phone
                            // branch stores ("PHONE", text) and false. resetID must be set before
                            // sendMobileOTP, because SendOTPBody reads it for RESET_PASSWORD.
                            if (user.isEvvanixId && user.usernames.email == txtLoginUser)
                            {
                                isUID = true;
                                showNextScreen = true;
                                DataManager.resetID = new KeyValuePair<string, string>("EMAIL", txtLoginUser);
                                isEmail = true;
                                await sendMobileOTP(activity, "RESET_PASSWORD", false);
                            }
                            else if (user.isEvvanixId && user.usernames.phoneNumber == txtLoginUser)
                            {
                                isUID = true;
                                showNextScreen = true;
                                DataManager.resetID = new KeyValuePair<string, string>("PHONE", txtLoginUser);
                                isEmail = false;
                                await sendMobileOTP(activity, "RESET_PASSWORD", false);
                            }
                        }
                    }
                }
                // Reached for any non-match, including a failed account lookup.
                if (!isUID)
                {
                    ServiceResponse responseGetProfile = await BusinessBase<UserBusinessFacade>.Instance.GetProfile(txtLoginUser, string.Empty);
                    if (await SSLExceptionManagerCore.RetrieveResponse(response))
                    {
                        LoadingDialog.CloseDialogoLoading();
                        return;
                    }
                    if (responseGetProfile.Success)
                    {
                        isProfile = true;

                        LoadingDialog.CloseDialogoLoading();
                        showNextScreen = false;

                        // The browser path ends the flow here: showNextScreen is false and
                        // isProfile is true, so neither the next activity nor the popup follows.
                        string urlSF = UserBusinessFacade.GetUrlResetPasswordSF("CO");
                        await Browser.OpenAsync(new Uri(urlSF), BrowserLaunchMode.SystemPreferred);
                    }
                }

                if (showNextScreen)
                {
                    Intent view = new Intent(activity, typeof(PasswordRecoveryActivity));
                    // Carries whether the email branch or the phone branch matched.
                    view.PutExtra("IS_EMAIL", isEmail);
                    activity.StartActivity(view);
                }
                else if (!isProfile)
                {
                    // Shown when neither an isEvvanixId match nor a profile was found. It is not
                    // cancelable, so its button is the only way out.
                    popUpRecoverPasswordNoCliente = new Dialog(activity, Android.Resource.Style.ThemeTranslucentNoTitleBar);
                    popUpRecoverPasswordNoCliente.SetCancelable(false);
                    popUpRecoverPasswordNoCliente.SetContentView(Resource.Layout.popup_no_eneluser);
                    Button buttonPopUpRecoverPasswordNoCliente = popUpRecoverPasswordNoCliente.FindViewById<Button>(Resource.Id.buttonPopUpRecoverPasswordNoCliente);
                    TextView viewPopUpRecoverPasswordNoCliente = popUpRecoverPasswordNoCliente.FindViewById<TextView>(Resource.Id.viewPopUpRecoverPasswordNoCliente);
                    viewPopUpRecoverPasswordNoCliente.Text = activity.Resources.GetString(Resource.String.popup_recover_user_no_cliente_dialog_message);
                    buttonPopUpRecoverPasswordNoCliente.Click += delegate {
                        popUpRecoverPasswordNoCliente.Dismiss();
                        Intent intent = new Intent(activity, typeof(RegistrationFastActivity));
                        intent.PutExtra("Fragment", Resource.Id.nav_change_username);
                        // NewTask with ClearTask empties the task, so back from
                        // RegistrationFastActivity does not return to the recovery screens.
                        intent.AddFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask);
                        activity.StartActivity(intent);
                    };

                    buttonPopUpRecoverPasswordNoCliente.SetTextColor(activity.Resources.GetColor(Resource.Color.colorPrimary));
                    popUpRecoverPasswordNoCliente.Window.SetStatusBarColor(Color.Transparent);
                    popUpRecoverPasswordNoCliente.Show();
                }
            }
            // Runs on every path that did not return early, including the offline one.
            LoadingDialog.CloseDialogoLoading();
        }

        /// <summary>
        /// Looks up accounts by identity document. For a user flagged isEvvanixId, it stores that
        /// user's EMAIL, PHONE and KEYID in DataManager.usernames and opens
        /// UsernameRecoveryActivity. ResetUsername and SendOTPKeyIdBody later read the KEYID entry.
        /// </summary>
        public static async void NavigationRecoverUsername(Activity activity, string typeDocument, string txtDocument)
        {
            LoadingDialog.ViewDialogoLoading(activity);
            // Null-conditional because usernames may not exist yet; on a match it is replaced by a
            // fresh dictionary.
            DataManager.usernames?.Clear();
            DataManager.UserAccounts = new GetUserAccountsResponse();

            if (CrossConnectivity.Current.IsConnected)
            {
                // Type and number are joined with a dash: type "TYPE" and number "123" give
                // personalId "TYPE-123". It is sent with country "CO" and an empty username.
                GetUserAccountsRequest request = GetUserAccountsRequest(typeDocument + "-" + txtDocument, "CO");
                ServiceResponse response = await BusinessBase<UserBusinessFacade>.Instance.GetUserKeyIdAccounts(request, "CO", FirebaseRemoteConfigValues.EncryptionKeyUat);

                if (await SSLExceptionManagerCore.RetrieveResponse(response))
                {
                    LoadingDialog.CloseDialogoLoading();
                    return;
                }

                if (response.Success)
                {
                    string responsebody = JsonConvert.SerializeObject(response.ResponseBody);
                    var body = JsonConvert.DeserializeObject<GetUserKeyIdAccountsResponse>(responsebody);
                    // Stored in UserKeyIdAccounts; UserAccounts was only reset above and is not
                    // filled by this flow.
                    DataManager.UserKeyIdAccounts = body;

                    Dictionary<string, string> lstUsenames = new Dictionary<string, string>();

                    bool isRegistered = false;
                    if (body.Users.Length > 0)
                    {
                        foreach (UserKeyId user in body.Users)
                        {
                            if (user.isEvvanixId)
                            {
                                isRegistered = true;
                                // Dictionary.Add throws on a repeated key, so this relies on at
                                // most one user in the response having isEvvanixId set.
                                lstUsenames.Add("EMAIL", user.usernames.email);
                                lstUsenames.Add("PHONE", user.usernames.phoneNumber);
                                lstUsenames.Add("KEYID", user.usernames.keyId);
                                DataManager.usernames = lstUsenames;
                                Intent newintent = new Intent(activity, typeof(UsernameRecoveryActivity));
                                activity.StartActivity(newintent);
                            }
                        }
                    }

                    if (!isRegistered)
                    {
                        // A successful reply with no isEvvanixId user is set to 400, which
                        // GetResponseErrorMessage sends through its default case to
                        // MESSAGE_DIALOG_INVALIDDATA.
                        response.StatusCode = 400;
                        ShowErrorMessage(GetResponseErrorMessage(response), activity);
                    }
                }
                else
                {
                    ShowErrorMessage(GetResponseErrorMessage(response), activity);
                }

            }
            LoadingDialog.CloseDialogoLoading();
        }

        /// <summary>
        /// Checks that DataManager.NewUsername is free by looking it up as a username; only an
        /// empty Users array counts as available. On any failure the new name is cleared, so the
        /// next attempt starts empty.
        /// </summary>
        public static async void NavegationConfirmResetUsername(Activity activity)
        {
            LoadingDialog.ViewDialogoLoading(activity);
            if (CrossConnectivity.Current.IsConnected)
            {
                GetUserAccountsRequest request = GetUserAccountsRequest(DataManager.NewUsername);
                ServiceResponse response = await BusinessBase<UserBusinessFacade>.Instance.GetUserAccounts(request, "CO", FirebaseRemoteConfigValues.EncryptionKeyUat);

                if (await SSLExceptionManagerCore.RetrieveResponse(response))
                {
                    LoadingDialog.CloseDialogoLoading();
                    return;
                }
                if (response.Success)
                {
                    string responsebody = JsonConvert.SerializeObject(response.ResponseBody);
                    GetUserAccountsResponse body = JsonConvert.DeserializeObject<GetUserAccountsResponse>(responsebody);
                    DataManager.UserAccounts = body;

                    if (body.Users.Length == 0)
                    {
                        // The code is sent to the new username itself (RESET_USERNAME_2). Its
                        // verificationId replaces the previous one in DataManager.VerificationID.
                        await sendMobileOTP(activity, "RESET_USERNAME_2", false);
                        Intent intent = new Intent(activity, typeof(VerifyNewUsernameActivity));
                        // FLOW tells VerifyNewUsernameActivity which flow started it: CHANGE here,
                        // RESET in NavegationRecoverUsernameNewUsername.
                        intent.PutExtra("FLOW", "CHANGE");
                        activity.StartActivity(intent);
                    }
                    else {
                        DataManager.NewUsername = null;
                        ShowErrorMessage(GetResponseErrorMessage(response), activity);
                    }
                }
                else
                {
                    DataManager.NewUsername = null;
                    ShowErrorMessage(GetResponseErrorMessage(response), activity);
                }
            }
            LoadingDialog.CloseDialogoLoading();
        }

        /// <summary>
        /// Recovery counterpart of the check above, with one more step. After confirming the new
        /// name is free, it verifies the code sent earlier in the recovery flow, and only then
        /// sends a code to the new name.
        /// </summary>
        public static async void NavegationRecoverUsernameNewUsername(Activity activity, string OTPcode)
        {
            LoadingDialog.ViewDialogoLoading(activity);
            if (CrossConnectivity.Current.IsConnected)
            {
                GetUserAccountsRequest request = GetUserAccountsRequest(DataManager.NewUsername);
                ServiceResponse response = await BusinessBase<UserBusinessFacade>.Instance.GetUserAccounts(request, "CO", FirebaseRemoteConfigValues.EncryptionKeyUat);

                if (await SSLExceptionManagerCore.RetrieveResponse(response))
                {
                    LoadingDialog.CloseDialogoLoading();
                    return;
                }

                if (response.Success)
                {
                    string responsebody = JsonConvert.SerializeObject(response.ResponseBody);
                    GetUserAccountsResponse body = JsonConvert.DeserializeObject<GetUserAccountsResponse>(responsebody);
                    DataManager.UserAccounts = body;

                    if (body.Users.Length == 0)
                    {
                        // Must be built before sendMobileOTP runs, because that call clears
                        // VerificationID and stores a new one; the code typed here belongs to the
                        // earlier send.
                        VerifyOTPBody verifyOTPBody = VerifyOTPBody(OTPcode);
                        ServiceResponse responseOTP = await BusinessBase<UserBusinessFacade>.Instance.VerifyOTP(verifyOTPBody);
                        if (await SSLExceptionManagerCore.RetrieveResponse(responseOTP))
                        {
                            LoadingDialog.CloseDialogoLoading();
                            return;
                        }

                        if (responseOTP.Success)
                        {
                            string responseOTPbody = JsonConvert.SerializeObject(responseOTP.ResponseBody);
                            VerifyOTPResponse bodyOTP = JsonConvert.DeserializeObject<VerifyOTPResponse>(responseOTPbody);
                            // Both the transport Success and the body's success flag must be true.
                            // A false flag shows the error but, unlike the other failures here,
                            // keeps NewUsername.
                            if (bodyOTP.success == true)
                            {
                                await sendMobileOTP(activity, "RESET_USERNAME_2", false);
                                Intent intent = new Intent(activity, typeof(VerifyNewUsernameActivity));
                                intent.PutExtra("FLOW", "RESET");
                                activity.StartActivity(intent);
                            }
                            else {
                                ShowErrorMessage(GetResponseErrorMessage(responseOTP), activity);
                            }
                        }
                        else {
                            DataManager.NewUsername = null;
                            ShowErrorMessage(GetResponseErrorMessage(responseOTP), activity);
                        }
                    }
                    else {
                        DataManager.NewUsername = null;
                        ShowErrorMessage(GetResponseErrorMessage(response), activity);
                    }
                }
                else {
                    DataManager.NewUsername = null;
                    ShowErrorMessage(GetResponseErrorMessage(response), activity);
                }
            }
            LoadingDialog.CloseDialogoLoading();
        }

        /// <summary>
        /// ClearTop with NewTask brings LoginActivity to the front and drops the activities above
        /// it when it is already in the task.
        /// </summary>
        public static void FinishRegistration(Activity activity)
        {
            Intent newintent = new Intent(activity, typeof(LoginActivity));
            newintent.AddFlags(ActivityFlags.ClearTop);
            newintent.AddFlags(ActivityFlags.NewTask);
            activity.StartActivity(newintent);
        }

        /// <summary>
        /// Submits the recovery request built by ResetUsername. On success, a stored AccountInfo
        /// means the session is refreshed for the new name; without one, the user is sent to login.
        /// </summary>
        public static async void VerifyResetUsername(Activity activity, string OTPcode)
        {
            LoadingDialog.ViewDialogoLoading(activity);
            if (CrossConnectivity.Current.IsConnected)
            {
                ResetUsernameRequest request = ResetUsername(OTPcode);
                ServiceResponse response = await BusinessBase<UserBusinessFacade>.Instance.ResetUsername(request);

                if (await SSLExceptionManagerCore.RetrieveResponse(response))
                {
                    LoadingDialog.CloseDialogoLoading();
                    return;
                }

                // Set to false before the checks, so AfterResetFlow is true only after a body
                // whose success flag is true.
                DataManager.AfterResetFlow = false;
                if (response.Success)
                {
                    string responsebody = JsonConvert.SerializeObject(response.ResponseBody);
                    VerifyOTPResponse body = JsonConvert.DeserializeObject<VerifyOTPResponse>(responsebody);
                    if (body.success == true)
                    {
                        DataManager.AfterResetFlow = true;
                        // Tracked only after the body's success flag passes, unlike
                        // VerifyChangeUsername, which tracks on transport success alone.
                        AdobeHelper.TrackEvent(true, "username_recovery_complete");
                        AccountInfo accountInfoRealm = DataManager.RealmInstance.All<AccountInfo>().FirstOrDefault();
                        if (accountInfoRealm != null)
                        {//user logged in app
                            // The new name comes from DataManager.NewUsername; UpdateSessionToken
                            // writes it into AccountInfo once the refresh succeeds.
                            await UpdateSessionToken(activity, DataManager.NewUsername);
                        }
                        else
                        {
                            Intent newintent = new Intent(activity, typeof(LoginActivity));
                            newintent.AddFlags(ActivityFlags.ClearTop);
                            newintent.AddFlags(ActivityFlags.NewTask);
                            activity.StartActivity(newintent);
                        }
                    }
                    else
                    {
                        ShowErrorMessage(GetResponseErrorMessage(response), activity);
                    }
                }
                else
                {
                    ShowErrorMessage(GetResponseErrorMessage(response), activity);
                }
            }
            LoadingDialog.CloseDialogoLoading();
        }


        /// <summary>
        /// Submits a logged-in username change for the stored account's evvanixId. After success it
        /// follows the same path as VerifyResetUsername.
        /// </summary>
        public static async void VerifyChangeUsername(Activity activity, string OTPcode)
        {
            LoadingDialog.ViewDialogoLoading(activity);
            if (CrossConnectivity.Current.IsConnected)
            {
                ChangeUsernameRequest request = ChangeUsername(OTPcode);
                // A change needs the logged-in account's evvanixId. Without a stored AccountInfo,
                // no request is made and no message is shown.
                AccountInfo accountInfoRealm = DataManager.RealmInstance.All<AccountInfo>().FirstOrDefault();
                if (accountInfoRealm != null)
                {
                    ServiceResponse response = await BusinessBase<UserBusinessFacade>.Instance.ChangeUsername(request, accountInfoRealm.evvanixId);

                    if (await SSLExceptionManagerCore.RetrieveResponse(response))
                    {
                        LoadingDialog.CloseDialogoLoading();
                        return;
                    }

                    DataManager.AfterResetFlow = false;
                    if (response.Success)
                    {
                        // Tracked as soon as the transport reports success, before the body's
                        // success flag is checked.
                        AdobeHelper.TrackEvent(true, "username_recovery_complete");
                        string responsebody = JsonConvert.SerializeObject(response.ResponseBody);
                        VerifyOTPResponse body = JsonConvert.DeserializeObject<VerifyOTPResponse>(responsebody);
                        if (body.success == true)
                        {
                            DataManager.AfterResetFlow = true;
                            AccountInfo accountInfoRealmAL = DataManager.RealmInstance.All<AccountInfo>().FirstOrDefault();
                            if (accountInfoRealmAL != null)
                            {//user logged in app
                                await UpdateSessionToken(activity, DataManager.NewUsername);
                            }
                            else
                            {
                                Intent newintent = new Intent(activity, typeof(LoginActivity));
                                newintent.AddFlags(ActivityFlags.ClearTop);
                                newintent.AddFlags(ActivityFlags.NewTask);
                                activity.StartActivity(newintent);
                            }
                        }
                        else
                        {
                            ShowErrorMessage(GetResponseErrorMessage(response), activity);
                        }
                    }
                    else
                    {
                        ShowErrorMessage(GetResponseErrorMessage(response), activity);
                    }
                }

            }
            LoadingDialog.CloseDialogoLoading();
        }

        /// <summary>
        /// Refreshes the stored session after a username change. On success it saves the new
        /// refresh token and username, then shows a dialog whose button opens MainActivity. Without
        /// a stored UserSession it returns without showing anything; a failed refresh closes the
        /// session and shows an error.
        /// </summary>
        static async System.Threading.Tasks.Task UpdateSessionToken(Activity activity, string username)
        {
            UserSession userSessionRealm = DataManager.RealmInstance.All<UserSession>().FirstOrDefault();
            if (null != userSessionRealm)
            {
                ServiceResponse response = await BusinessBase<UserBusinessFacade>.Instance.RefreshToken(userSessionRealm, "CO");

                if (await SSLExceptionManagerCore.RetrieveResponse(response))
                {
                    return;
                }

                if (response.Success)
                {
                    string responsebody = JsonConvert.SerializeObject(response.ResponseBody);
                    DataSession body = JsonConvert.DeserializeObject<DataSession>(responsebody);
                    ValidationUtility.UpdateRefreshToken(body.refresh_token);
                    ValidationUtility.UpdateUsernameAccountInfo(username);
                    AlertDialog.Builder popUpResetSuccessfully = new AlertDialog.Builder(activity);
                    AlertDialog dialog = popUpResetSuccessfully.Create();
                    dialog.SetTitle(activity.Resources.GetString(Resource.String.popup_change_passconfirmation_success_title));
                    dialog.SetMessage(activity.Resources.GetString(Resource.String.popup_change_passconfirmation_success_message));
                    dialog.SetButton(activity.Resources.GetString(Resource.String.button_recoveryusername_continue), delegate (object c, DialogClickEventArgs ev)
                    {
                        Intent intent = new Intent(activity, typeof(MainActivity));
                        intent.PutExtra("Fragment", Resource.Id.nav_change_username);
                        // NewTask with ClearTop returns to an existing MainActivity instead of
                        // stacking a new one, and passes nav_change_username as the Fragment
                        // extra.
                        intent.AddFlags(ActivityFlags.NewTask | ActivityFlags.ClearTop);
                        activity.StartActivity(intent);
                    });
                    dialog.Show();
                }
                else
                {
                    // The session is closed before the error dialog is shown.
                    ValidationUtility.CloseSesion();
                    ShowErrorMessage(GetResponseErrorMessage(response), activity);
                }
            }
        }

        /// <summary>
        /// Builds the recovery request from state left by earlier steps: resetUsername holds the
        /// old name and its type, NewUsername the new name, and VerificationID the id from the last
        /// send. DataManager.usernames must hold a KEYID entry, as stored by
        /// NavigationRecoverUsername, or the indexer throws KeyNotFoundException.
        /// </summary>
        public static ResetUsernameRequest ResetUsername(string OTPcode)
        {
            ResetUsernameRequest request = new ResetUsernameRequest
            {
                username = DataManager.resetUsername.Value,
                newUsername = DataManager.NewUsername,
                usernameType = DataManager.resetUsername.Key,
                verificationId = DataManager.VerificationID,
                code = OTPcode,
                metadata = new Data.models.Request.User.Create.Metadata()
                {
                    language = "es_ES",
                    processChannel = "EVVANIX_APP_COL"
                },
                keyId = DataManager.usernames["KEYID"]
            };
            return request;
        }

        /// <summary>
        /// Unlike ResetUsername, it carries neither the old username nor the keyId; the account is
        /// given separately by evvanixId.
        /// </summary>
        public static ChangeUsernameRequest ChangeUsername(string OTPcode)
        {
            // usernameType is still read from resetUsername.Key, so that entry must be set before
            // a change as well as before a recovery.
            ChangeUsernameRequest request = new ChangeUsernameRequest
            {
                newUsername = DataManager.NewUsername,
                usernameType = DataManager.resetUsername.Key,
                verificationId = DataManager.VerificationID,
                code = OTPcode,
                metadata = new Data.models.Request.User.Create.Metadata()
                {
                    language = "es_ES",
                    processChannel = "EVVANIX_APP_COL"
                }
            };
            return request;
        }

        /// <summary>
        /// Pairs the typed code with the verificationId of the most recent send. After a failed or
        /// offline send, that id is the empty string.
        /// </summary>
        public static VerifyOTPBody VerifyOTPBody(string OTPcode)
        {
            VerifyOTPBody request = new VerifyOTPBody
            {
                verificationId = DataManager.VerificationID,
                code = OTPcode
            };
            return request;
        }

        /// <summary>
        /// Lookup by username only; personalId and personalIdCountry are sent empty.
        /// </summary>
        private static GetUserAccountsRequest GetUserAccountsRequest(string username)
        {
            GetUserAccountsRequest request = new GetUserAccountsRequest
            {
                username = username,
                personalId = "",
                personalIdCountry = ""
            };
            return request;
        }
        /// <summary>
        /// Lookup by identity document only; username is sent empty.
        /// </summary>
        private static GetUserAccountsRequest GetUserAccountsRequest(string personalId, string personalIdCountry)
        {
            GetUserAccountsRequest request = new GetUserAccountsRequest
            {
                username = "",
                personalId = personalId,
                personalIdCountry = personalIdCountry
            };
            return request;
        }

        /// <summary>
        /// Chooses between a business lookup and a personal lookup. A number that isNit accepts, or
        /// the type "NIT", puts the number unchanged into businessId; otherwise type and number are
        /// joined as "type-number" into personalId. If the check throws, the message goes to the
        /// console and the empty request from the first line is returned.
        /// </summary>
        private static Data.models.Request.User.Create.GetUserAccountsRequest GetUserAccountsRequest(string documentType, string documentNumber, string personalIdCountry)
        {
            Data.models.Request.User.Create.GetUserAccountsRequest request = new Data.models.Request.User.Create.GetUserAccountsRequest();
            try
            {
                if (TransverseUtilitiesAndroid.isNit(documentNumber) || documentType == "NIT")
                {
                    request = new Data.models.Request.User.Create.GetUserAccountsRequest
                    {
                        username = string.Empty,
                        businessId = documentNumber,
                        businessIdCountry = personalIdCountry
                    };
                }
                else
                {
                    request = new Data.models.Request.User.Create.GetUserAccountsRequest
                    {
                        username = string.Empty,
                        personalId = documentType + "-" + documentNumber,
                        personalIdCountry = personalIdCountry
                    };
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("ValidationUtility GetUserAccountsRequest  Exception : " + e.Message);
            }

            return request;
        }

        /// <summary>
        /// Asks the service to send a one-time code for the named process and stores the returned
        /// verificationId in DataManager.VerificationID. With isResend set, a confirmation dialog
        /// follows a successful send.
        /// </summary>
        public static async Task sendMobileOTP(Activity activity, string process, bool isResend)
        {
            // Cleared first, so a failed, offline or SSL-interrupted send leaves "" instead of the
            // id of an older code.
            DataManager.VerificationID = "";
            if (CrossConnectivity.Current.IsConnected)
            {
                Data.models.Request.User.Create.SendOTPBody request = SendOTPBody("CO", process);
                ServiceResponse response = await BusinessBase<UserBusinessFacade>.Instance.SendMobileOTP(request);

                if (await SSLExceptionManagerCore.RetrieveResponse(response))
                {
                    return;
                }

                if (response.Success)
                {
                    string responsebody = JsonConvert.SerializeObject(response.ResponseBody);
                    SendOTPResponse body = JsonConvert.DeserializeObject<SendOTPResponse>(responsebody);
                    DataManager.VerificationID = body.verificationId;
                    if (isResend)
                    {
                        MessageActionDismissDialog.ViewDialog(activity, "Te hemos reenviado el código de verificación.");
                    }
                }
                else
                {
                    ShowErrorMessage(GetResponseErrorMessage(response), activity);
                }
            }
        }

        /// <summary>
        /// Maps a process name to the contact, contact type and username of the send.
        /// RESET_PASSWORD uses resetID for both contact and username. RESET_USERNAME_1 and
        /// RESET_USERNAME_2 go to the service as RESET_USERNAME. REGISTRATION and MIGRATION send to
        /// DataManager.Phone with DataManager.Email as the username. A process with no case goes
        /// out unchanged, with empty contact fields.
        /// </summary>
        private static SendOTPBody SendOTPBody(string country, string process)
        {
            // A new session id on every call, so a resend carries a different sessionId from the
            // first send.
            string sessionId = Guid.NewGuid().ToString();
            string contact = "";
            string contactType = "";
            string username = "";

            switch (process)
            {
                case "RESET_PASSWORD":
                    contact = DataManager.resetID.Value;
                    contactType = DataManager.resetID.Key;
                    username = DataManager.resetID.Value;
                    break;
                // Sends to the contact of the other kind: if the user identified by PHONE, the
                // code goes to the stored EMAIL entry, and the reverse. The KEYID entry is never
                // used as the contact.
                case "RESET_USERNAME_1":
                    foreach (KeyValuePair<string, string> user in DataManager.usernames)
                    {
                        if (user.Key != DataManager.resetUsername.Key && user.Key != "KEYID")
                        {
                            contact = user.Value;
                        }
                    }
                    // The type comes from resetUsername alone: a reset keyed PHONE sends to EMAIL,
                    // and any other key, EMAIL included, sends to PHONE.
                    contactType = DataManager.resetUsername.Key == "PHONE" ? "EMAIL" : "PHONE";
                    username = contact;
                    process = "RESET_USERNAME";
                    break;
                // Sends to the new username, typed as the same kind as the old one.
                case "RESET_USERNAME_2":
                    contact = DataManager.NewUsername;
                    contactType = DataManager.resetUsername.Key;
                    username = contact;
                    process = "RESET_USERNAME";
                    break;
                case "REGISTRATION":
                    username = DataManager.Email;
                    contactType = "PHONE";
                    contact = DataManager.Phone;
                    break;
                case "MIGRATION":
                    username = DataManager.Email;
                    contactType = "PHONE";
                    contact = DataManager.Phone;
                    break;
            }

            // Only PHONE contacts pass through AddPrefixToPhoneCO; email contacts and an empty
            // type are sent as they are.
            if (contactType == "PHONE")
            {
                contact = TransverseUtilitiesAndroid.AddPrefixToPhoneCO(contact);
            }

            SendOTPBody body = new SendOTPBody
            {
                process = process,
                templateName = "OTP_TEMPLATE",
                contact = contact,
                contactType = contactType,
                language = "es_ES",
                channel = "EVVANIX_APP_COL",
                username = username,
                sessionId = sessionId
            };
            return body;
        }

        /// <summary>
        /// Works like sendMobileOTP, but calls SendMobileOTPKeyId with a body that names the
        /// account by keyId instead of a contact.
        /// </summary>
        public static async Task sendMobileOTPKeyId(Activity activity, string process, bool isResend)
        {
            DataManager.VerificationID = "";
            if (CrossConnectivity.Current.IsConnected)
            {
                Data.models.Request.User.Create.SendOTPBody request = SendOTPKeyIdBody("CO", process);
                ServiceResponse response = await BusinessBase<UserBusinessFacade>.Instance.SendMobileOTPKeyId(request);
                if (await SSLExceptionManagerCore.RetrieveResponse(response))
                {
                    return;
                }

                if (response.Success)
                {
                    string responsebody = JsonConvert.SerializeObject(response.ResponseBody);
                    SendOTPResponse body = JsonConvert.DeserializeObject<SendOTPResponse>(responsebody);
                    DataManager.VerificationID = body.verificationId;
                    if (isResend)
                    {
                        MessageActionDismissDialog.ViewDialog(activity, "Te hemos reenviado el código de verificación.");
                    }
                }
                else
                {
                    ShowErrorMessage(GetResponseErrorMessage(response), activity);
                }
            }
        }

        /// <summary>
        /// Sends no contact or username; the account is named by the stored KEYID entry, which must
        /// exist. Whatever process is passed in, it is replaced by RESET_USERNAME.
        /// </summary>
        private static SendOTPBody SendOTPKeyIdBody(string country, string process)
        {
            string sessionId = Guid.NewGuid().ToString();
            string contact = "";
            string contactType = "";
            string username = "";
            string keyId = "";

            keyId = DataManager.usernames["KEYID"];
            // Uses the same opposite-kind rule as RESET_USERNAME_1 in SendOTPBody.
            contactType = DataManager.resetUsername.Key == "PHONE" ? "EMAIL" : "PHONE";
            process = "RESET_USERNAME";

            SendOTPBody body = new SendOTPBody
            {
                process = process,
                templateName = "OTP_TEMPLATE",
                contactType = contactType,
                language = "es_ES",
                channel = "EVVANIX_APP_COL",
                sessionId = sessionId,
                keyId = keyId
            };
            return body;
        }

        /// <summary>
        /// Stores personalId on the first AccountInfo in Realm; the other fields are assigned their
        /// own values, so only personalId changes. A stored AccountInfo must exist, since the write
        /// dereferences it.
        /// </summary>
        public static void UpdateAccountInfo(string personalId)
        {
            AccountInfo accountInfoRealm = DataManager.RealmInstance.All<AccountInfo>().FirstOrDefault();
            DataManager.RealmInstance.Write(() =>
            {
                accountInfoRealm.evvanixId = accountInfoRealm.evvanixId;
                accountInfoRealm.email = accountInfoRealm.email;
                accountInfoRealm.firstName = accountInfoRealm.firstName;
                accountInfoRealm.lastName = accountInfoRealm.lastName;
                accountInfoRealm.countryCode = accountInfoRealm.countryCode;
                accountInfoRealm.phoneNumber = accountInfoRealm.phoneNumber;
                accountInfoRealm.enabled = accountInfoRealm.enabled;
                accountInfoRealm.fastRegistration = accountInfoRealm.fastRegistration;
                accountInfoRealm.personalId = personalId;
                DataManager.RealmInstance.Add(accountInfoRealm, false);
            });
        }

        /// <summary>
        /// Email-based password recovery. RecoverPassword is called with the email, and the
        /// response is kept in DataManager.DataObjetRecoverPasswordResponse. With IsResend set the
        /// current screen stays; otherwise PasswordRecoveryActivity opens.
        /// </summary>
        public static async void NavegationRecoverPassword(Activity activity, string txtLoginUser, string email, bool IsResend)
        {
            LoadingDialog.ViewDialogoLoading(activity);
            ServiceResponse response = await BusinessBase<UserBusinessFacade>.Instance.RecoverPassword(email, false, true);
            if (await SSLExceptionManagerCore.RetrieveResponse(response))
            {
                LoadingDialog.CloseDialogoLoading();
                return;
            }

            if (response.Success)
            {
                string responsebody = JsonConvert.SerializeObject(response.ResponseBody);
                RecoverPasswordResponse bodyRecoverPasswordResponse = JsonConvert.DeserializeObject<RecoverPasswordResponse>(responsebody);
                // Body.Email is overwritten with the email that was sent, so later screens read
                // that value whatever the service returned.
                bodyRecoverPasswordResponse.Body.Email = email;
                DataManager.DataObjetRecoverPasswordResponse = bodyRecoverPasswordResponse;

                if (!IsResend)
                {
                    activity.StartActivity(new Intent(activity, typeof(PasswordRecoveryActivity)));
                }
            }
            else
            {
                // -999 and -1 show the system-error message; every other code shows the
                // invalid-data message.
                switch (response.StatusCode)
                {
                    case -999:
                    case -1:
                        MessageActionDismissDialog.ViewDialog(activity, Common.functions.CommonsConstantsCO.MESSAGE_DIALOG_SYSTEMERROR);
                        break;
                    default:
                        MessageActionDismissDialog.ViewDialog(activity, Common.functions.CommonsConstantsCO.MESSAGE_DIALOG_INVALIDDATA);
                        break;
                }
            }
            LoadingDialog.CloseDialogoLoading();
        }

        /// <summary>
        /// Checks credentials. From the login screen (isFromTheHome false) it shows loading, then
        /// on success saves the session and opens MainActivity, or on failure shows a dialog. From
        /// home it runs without dialogs: success changes nothing, a rejected credential deletes the
        /// stored session, and -999 or -1 leave the session in place.
        /// </summary>
        public static async void LoginApp(Activity activity, string txtLoginUser, string txtLoginPassword, bool isFromTheHome)
        {
            if (!isFromTheHome)
            {
                LoadingDialog.ViewDialogoLoading(activity);
            }

            ServiceResponse response = await BusinessBase<UserBusinessFacade>.Instance.CheckCredential(txtLoginUser, txtLoginPassword);


            if (await SSLExceptionManagerCore.RetrieveResponse(response))
            {
                LoadingDialog.CloseDialogoLoading();
                return;
            }

            if (response.Success)
            {
                if (!isFromTheHome)
                {
                    GetProfileBody infoUser = new GetProfileBody();
                    ValidationUtility.SaveUserSession(txtLoginUser, txtLoginPassword, infoUser, "");
                    DataManager.FromUserManagement = true;
                    // Firebase topic names allow only letters, digits and -_.~%, so each '@' in
                    // the username is replaced by '-'.
                    FirebaseMessaging.Instance.SubscribeToTopic(txtLoginUser.Replace("@", "-"));

                    activity.StartActivity(new Intent(activity, typeof(MainActivity)));
                }
            }
            else
            {
                switch (response.StatusCode)
                {
                    case -999:
                        if (!isFromTheHome)
                            MessageActionDismissDialog.ViewDialog(activity, Common.functions.CommonsConstantsCO.MESSAGE_DIALOG_SYSTEMERROR);
                        break;
                    case -1:
                        if (!isFromTheHome)
                            MessageActionDismissDialog.ViewDialog(activity, Common.functions.CommonsConstantsCO.MESSAGE_DIALOG_WITHOUTCONNECTION);
                        break;
                    default:
                        if (isFromTheHome)
                        {
                            ValidationUtility.DeleteUserSession();
                        }
                        else
                        {
                            MessageActionDismissDialog.ViewDialog(activity, Common.functions.CommonsConstantsCO.MESSAGE_DIALOG_INVALIDDATA);
                        }
                        break;
                }
            }

            if (!isFromTheHome)
            {
                LoadingDialog.CloseDialogoLoading();
            }
        }

        /// <summary>
        /// Clears the error and sets a green error color when the text passes ModuleOnceIsValid or
        /// is empty after trimming; otherwise it shows the fixed error text in red. The color is
        /// set even when no error is shown.
        /// </summary>
        public static void ReturnMessageInvalidRut(Activity activity, EditText txtLoginUser, TextInputLayout textInputLayout)
        {
            if (ValidationUtility.ModuleOnceIsValid(txtLoginUser.Text) || txtLoginUser.Text.Trim().Length == 0)
            {
                textInputLayout.Error = "";
                textInputLayout.ErrorEnabled = false;
                textInputLayout.SetErrorTextColor(ContextCompat.GetColorStateList(activity.ApplicationContext, Resource.Color.green));
            }
            else
            {
                textInputLayout.Error = "Revisa tu rut, parece que no está correcto.";
                textInputLayout.ErrorEnabled = true;
                textInputLayout.SetErrorTextColor(ContextCompat.GetColorStateList(activity.ApplicationContext, Resource.Color.red));
            }
        }

        /// <summary>
        /// Returns the current local time in the culture's short time format, so two calls within
        /// the same minute return the same string.
        /// </summary>
        public static String getUnicValue()
        {
            String unitValue = DateTime.Now.ToShortTimeString();
            return unitValue;
        }

        /// <summary>
        /// True only for an exact, case-sensitive match with one of the seven listed statuses.
        /// status must not be null, because Equals is called on it.
        /// </summary>
        public static bool CheckIsfinalized(string status)
        {
            bool checkfinalized = status.Equals("Respuesta") || status.Equals("Respondido") || status.Equals("Resuelto") || status.Equals("Abandono") || status.Equals("Callback") || status.Equals("Cancelado") || status.Equals("Cerrado");
            if (checkfinalized == true)
            {
                return true;
            }
            else {
                return false;
            }
        }

        /// <summary>
        /// Maps StatusCode to a message constant. Any code not listed, including the 400 set by
        /// NavigationRecoverUsername, falls to MESSAGE_DIALOG_INVALIDDATA.
        /// </summary>
        public static string GetResponseErrorMessage(ServiceResponse response)
        {
            switch (response.StatusCode)
            {
                case -999:
                case -1:
                    return Common.functions.CommonsConstantsCO.MESSAGE_DIALOG_SYSTEMERROR;
                case 5555:
                    return Common.functions.CommonsConstantsCO.MESSAGE_DIALOG_DELETE_PROFILE_ERROR;
                case 20002:
                    return Common.functions.CommonsConstantsCO.MESSAGE_DIALOG_INVALID_OTP;
                case 20001:
                    return Common.functions.CommonsConstantsCO.MESSAGE_DIALOG_EXPIRED_OTP;
                case 40301: //otpServerFail
                    return Common.functions.CommonsConstantsCO.MESSAGE_DIALOG_OTP_SERVER_FAIL;
                default:
                    return Common.functions.CommonsConstantsCO.MESSAGE_DIALOG_INVALIDDATA;
            }
        }

        /// <summary>
        /// Overload that takes a response; the flows in this class map the message first and call
        /// the string overload below.
        /// </summary>
        public static void ShowErrorMessage(ServiceResponse response, Activity activity)
        {
            MessageActionDismissDialog.ViewDialog(activity, GetResponseErrorMessage(response));
        }
        public static void ShowErrorMessage(string message, Activity activity)
        {
            MessageActionDismissDialog.ViewDialog(activity, message);
        }

        /// <summary>
        /// Formats a parseable date string as day/month, then the incident_at text, the 12-hour
        /// time "hh:mm" and the incident_dos_am text, with es-CO formatting. DateTime.Parse reads
        /// the input with the current culture and throws FormatException on text it cannot parse.
        /// Null or empty input returns "".
        /// </summary>
        public static string ValidateEstimateDate(Activity activity, string date)
        {
            string dateResponse = "";
            if (!string.IsNullOrEmpty(date))
            {
                DateTime dateCD = DateTime.Parse(date);
                dateResponse = dateCD.ToString("dd/MM", CultureInfo.CreateSpecificCulture("es-CO")) + " " + activity.Resources.GetString(Resource.String.incident_at) + " " + dateCD.ToString("hh:mm", CultureInfo.CreateSpecificCulture("es-CO")) + " " + activity.Resources.GetString(Resource.String.incident_dos_am);
                return dateResponse;
            }
            else
            {
                return dateResponse;
            }
        }

        /// <summary>
        /// Removes every whitespace character and, if any was removed, moves the cursor one place
        /// back. Typing a space after "ab" gives "ab " with the cursor at 3; the filter sets "ab"
        /// and the cursor to 2. The cursor moves back by one no matter how many characters were
        /// removed.
        /// </summary>
        public static void FilterWhiteSpace(EditText editText)
        {
            // Interpolation turns a null Text into "", so the loop and the comparison never see
            // null.
            string currentText = $"{editText.Text}";
            string filteredText = "";

            foreach (char c in currentText)
            {
                if (!Char.IsWhiteSpace(c))
                {
                    filteredText += c;
                }
            }

            // Setting Text raises the text-changed events again, so the text is replaced only when
            // something was removed. A handler that calls this filter then finds the text
            // unchanged on the second pass and stops.
            if (currentText != filteredText)
            {
                int selectionStart = editText.SelectionStart;
                editText.Text = filteredText;
                editText.SetSelection(Math.Max(0, selectionStart - 1));
            }
        }

        /// <summary>
        /// Same pattern as FilterWhiteSpace, keeping only what char.IsLetter accepts: accented and
        /// non-Latin letters stay, while spaces, digits and punctuation go.
        /// </summary>
        public static void ValidateLettersOnly(EditText editText)
        {
            string currentText = $"{editText.Text}";
            string filteredText = "";

            foreach (char c in currentText)
            {
                if (char.IsLetter(c))
                {
                    filteredText += c;
                }
            }

            if (currentText != filteredText)
            {
                int selectionStart = editText.SelectionStart;
                editText.Text = filteredText;
                editText.SetSelection(Math.Max(0, selectionStart - 1));
            }
        }

        /// <summary>
        /// Keeps only what char.IsDigit accepts, which is every Unicode decimal digit, including
        /// digits of other scripts.
        /// </summary>
        public static void ValidateNumbersOnly(EditText editText)
        {
            string currentText = $"{editText.Text}";
            string filteredText = "";

            foreach (char c in currentText)
            {
                if (char.IsDigit(c))
                {
                    filteredText += c;
                }
            }

            if (currentText != filteredText)
            {
                int selectionStart = editText.SelectionStart;
                editText.Text = filteredText;
                editText.SetSelection(Math.Max(0, selectionStart - 1));
            }
        }

        /// <summary>
        /// Keeps digits and '+' anywhere in the text; neither the position nor the count of '+' is
        /// checked.
        /// </summary>
        public static void ValidateNumbersWithPlusSignOnly(EditText editText)
        {
            string currentText = $"{editText.Text}";
            string filteredText = "";

            foreach (char c in currentText)
            {
                if (char.IsDigit(c) || c == '+')
                {
                    filteredText += c;
                }
            }

            if (currentText != filteredText)
            {
                int selectionStart = editText.SelectionStart;
                editText.Text = filteredText;
                editText.SetSelection(Math.Max(0, selectionStart - 1));
            }
        }
    }
}
