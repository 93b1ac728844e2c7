/*
 * Merges the legacy accounts selected on the merge screen into the current account and, when a
 * migration token is present, completes the migration. The screen passes a dictionary mapping
 * accounts to selection flags. TextChangeEditText enables the next button, and
 * ClickButtonMergeNext copies the selected accounts into DataManager.MergeAccounts and calls
 * MergeService. With DataManager.MigrationToken set, a fully successful merge chains
 * NotifyService, MigrationAutologinService and SearchAccountInfo; each stops on an SSL-exception
 * takeover or a failed response, and the last stores the session and opens MainActivity. Without a
 * token, success opens MainActivity directly. Steps share state through DataManager and the single
 * instance returned by Intance.
 */
using System;
using Android.App;
using Android.Content;
using Android.Util;
using Android.Widget;
using Bussiness.Facade;
using Common.functions;
using Data.models.Session;
using Data.services.Result;
using QuavaTia.Droid.App.Dialogs;
using QuavaTia.Droid.App.SSLExceptionManager;
using QuavaTia.Droid.App.Utils;
using QuavaTia.Droid.Modules.Main;
using Newtonsoft.Json;
using Plugin.Connectivity;

namespace QuavaTia.Droid.App.Merge
{
    public class MergePresenter
    {
        /// <summary>
        /// Created on first access of Intance and reused afterwards; the class keeps no other
        /// fields, so all flow state lives in DataManager.
        /// </summary>
        private static MergePresenter instance;
        public static MergePresenter Intance
        {
            get
            {
                if (instance == null)
                {
                    instance = new MergePresenter();
                }
                return instance;
            }
        }

        /// <summary>
        /// Validate campos obligatorios
        /// </summary>
        public void TextChangeEditText(Activity activity, System.Collections.Generic.Dictionary<Account, bool> accountsToMerge, Button btnMergeEnter)
        {
            // The button is enabled when at least one selected entry has a non-empty password.
            // Selected entries without one do not block it: {A: selected, ""; B: selected, "x"}
            // enables it.
            bool enabledButtonNext = false;

            foreach (System.Collections.Generic.KeyValuePair<Account, bool> item in accountsToMerge)
            {
                if (item.Value == true && !string.IsNullOrEmpty(item.Key.password))
                {
                    enabledButtonNext = true;
                }
            }

            if (enabledButtonNext)
            {
                EnableButtonNext(activity, btnMergeEnter);
                return;
            }
            DisableButtonNext(activity, btnMergeEnter);
        }

        /// <summary>
        /// Convierte los datos de la pantalla del merge, a el objeto request necesario para consumir el servicio de merge d cuentas
        /// </summary>
        public async void ClickButtonMergeNext(Activity activity, System.Collections.Generic.Dictionary<Account, bool> accountsToMerge, Button btnMergeEnter)
        {
            // The method is async void, so callers cannot await it or observe its exceptions; the
            // loading dialog and disabled button mark the running merge.
            LoadingDialog.ViewDialogoLoading(activity);
            btnMergeEnter.Enabled = false;
            // Cleared first so accounts chosen in an earlier attempt are not merged again.
            DataManager.MergeAccounts.Clear();
            foreach (System.Collections.Generic.KeyValuePair<Account, bool> item in accountsToMerge)
            {
                if (item.Value == true)
                {
                    DataManager.MergeAccounts.Add(item.Key);
                }
            }

            // After the whole chain returns, the dialog is closed and the button re-enabled, even
            // when a step already navigated away or closed the dialog on an SSL takeover.
            await MergeService(activity);

            QuavaTia.Droid.App.Dialogs.LoadingDialog.CloseDialogoLoading();
            btnMergeEnter.Enabled = true;
        }

        /// <summary>
        /// fecth a la url del service
        /// </summary>
        private async System.Threading.Tasks.Task MergeService(Activity activity)
        {
            // When offline nothing is sent and no message is shown; the caller still closes the
            // dialog.
            if (CrossConnectivity.Current.IsConnected)
            {
                // Stays true only if every account's call succeeds and each response body reports
                // success.
                bool successAllAccounts = true;
                foreach (Account legacyAccount in DataManager.MergeAccounts)
                {
                    // Both request forms are built for each account, but only the one matching the
                    // token check below is sent.
                    Data.models.Request.User.Retrieve.MergeRequest mergeRequest = MergeRequest(legacyAccount);
                    Data.models.Request.User.Retrieve.MergeMigrationRequest mergeMigrationRequest = MergeMigrationRequest(legacyAccount);
                    ServiceResponse serviceResponse;

                    // An empty or null MigrationToken selects the plain merge endpoint keyed by
                    // the signed-in account's evvanixId; otherwise the migration endpoint keyed
                    // by DataManager.EvvanixId is used.
                    if (string.IsNullOrEmpty(DataManager.MigrationToken))
                    {
                        // Plain merge is keyed by the signed-in account's evvanixId; the migration
                        // merge uses DataManager.EvvanixId.
                        serviceResponse = await Bussiness.Base.BusinessBase<UserBusinessFacade>.Instance.MergeAccount(mergeRequest, DataManager.AccountInfoResponse.evvanixId);
                    }
                    else
                    {
                        serviceResponse = await Bussiness.Base.BusinessBase<UserBusinessFacade>.Instance.MergeAccountMigrationProcess(mergeMigrationRequest, DataManager.EvvanixId);
                    }

                    // True means SSL exception handling took over, so the dialog is closed and the
                    // rest of the chain is skipped.
                    if (await SSLExceptionManagerCore.RetrieveResponse(serviceResponse))
                    {
                        LoadingDialog.CloseDialogoLoading();
                        return;
                    }
                    // A body with success false marks the batch as failed but moves on to the next
                    // account; a failed service call shows the error and stops the loop.
                    if (serviceResponse.Success)
                    {
                        string json = JsonConvert.SerializeObject(serviceResponse.ResponseBody);
                        // The untyped body is round-tripped through JSON to read it as
                        // VerifyOTPResponse, whose success flag is checked.
                        Data.models.Response.User.Create.VerifyOTPResponse mergeAccountResponse = JsonConvert.DeserializeObject<Data.models.Response.User.Create.VerifyOTPResponse>(json);
                        if (!mergeAccountResponse.success)
                        {
                            successAllAccounts = false;
                        }
                    }
                    else
                    {
                        successAllAccounts = false;
                        ValidationAndroid.ShowErrorMessage(serviceResponse, activity);
                        break;
                    }
                }
                // For example, two accounts both merged with a non-empty token go on to
                // NotifyService; with a null or empty token they open MainActivity; any failure
                // leads to neither.
                if (successAllAccounts && !string.IsNullOrEmpty(DataManager.MigrationToken))
                {
                    await NotifyService(activity);
                }
                else if (successAllAccounts)
                {
                    activity.StartActivity(new Intent(activity, typeof(MainActivity)));
                }
            }
        }

        /// <summary>
        /// fecth a la url del service
        /// </summary>
        private async System.Threading.Tasks.Task NotifyService(Activity activity)
        {
            if (CrossConnectivity.Current.IsConnected)
            {
                // "CO" is the only code NotifyUserRequest fills in; any other code would send a
                // default request.
                Data.models.Request.User.Retrieve.NotifyUserMigrationRequest notifyUser = NotifyUserRequest("CO");
                ServiceResponse serviceResponse = await Bussiness.Base.BusinessBase<UserBusinessFacade>.Instance.NotifyMigrationUser(notifyUser, DataManager.EvvanixId);
                if (await SSLExceptionManagerCore.RetrieveResponse(serviceResponse))
                {
                    LoadingDialog.CloseDialogoLoading();
                    return;
                }
                if (serviceResponse.Success)
                {
                    string json = JsonConvert.SerializeObject(serviceResponse.ResponseBody);
                    Data.models.Response.User.Create.VerifyOTPResponse notifyResponse = JsonConvert.DeserializeObject<Data.models.Response.User.Create.VerifyOTPResponse>(json);
                    // When the body reports no success, nothing further happens and no message is
                    // shown.
                    if (notifyResponse.success)
                    {
                        // Compared with the empty string only, so a null token also takes the
                        // autologin branch.
                        if (DataManager.MigrationToken == "")
                        {
                            activity.StartActivity(new Intent(activity, typeof(MainActivity)));
                        }
                        else
                        {
                            await MigrationAutologinService(activity);
                        }
                    }
                }
                else
                {
                    ValidationAndroid.ShowErrorMessage(serviceResponse, activity);
                }
            }
        }

        /// <summary>
        /// fecth a la url del service
        /// </summary>
        private async System.Threading.Tasks.Task MigrationAutologinService(Activity activity)
        {
            if (CrossConnectivity.Current.IsConnected)
            {
                // Exchanges the migration token for a login through the "CO" request.
                Data.models.Request.User.Retrieve.MigrationAutologinRequest autologin = MigrationAutologin("CO");
                ServiceResponse serviceResponse = await Bussiness.Base.BusinessBase<UserBusinessFacade>.Instance.MigrationAutologin(autologin);
                if (await SSLExceptionManagerCore.RetrieveResponse(serviceResponse))
                {
                    LoadingDialog.CloseDialogoLoading();
                    return;
                }
                if (serviceResponse.Success)
                {
                    string json = JsonConvert.SerializeObject(serviceResponse.ResponseBody);
                    // The response's accessToken is what SearchAccountInfo later stores as the
                    // session token.
                    Data.models.Response.User.Create.AutologinResponse login = JsonConvert.DeserializeObject<Data.models.Response.User.Create.AutologinResponse>(json);
                    // Set before the profile lookup, so it stays true even if that lookup fails.
                    DataManager.FromUserManagement = true;
                    // An empty profile body is what gets saved with the session.
                    Data.models.Response.User.Retrieve.GetProfileBody getProfileBody = new Data.models.Response.User.Retrieve.GetProfileBody();
                    await SearchAccountInfo(login.accessToken, getProfileBody, activity);
                }
                else
                {
                    ValidationAndroid.ShowErrorMessage(serviceResponse, activity);
                }
            }
        }

        //consumir search accounts para obtener la cuenta
        private async System.Threading.Tasks.Task SearchAccountInfo(string refresh_token, Data.models.Response.User.Retrieve.GetProfileBody getProfileBody, Activity activity)
        {
            string countryCode = "CO";
            if (CrossConnectivity.Current.IsConnected)
            {
                // The account is looked up by the migration account's email only.
                Data.models.Request.User.Create.GetUserAccountsRequest getEvvanixIdRequest = GetEvvanixIdRequest();

                // The lookup also passes a key taken from the Firebase remote config values.
                ServiceResponse serviceResponse = await Bussiness.Base.BusinessBase<UserBusinessFacade>.Instance.SearchAccountInfo(getEvvanixIdRequest, countryCode, Modules.Firebase.FirebaseRemoteConfigValues.EncryptionKeyUat);
                if (await SSLExceptionManagerCore.RetrieveResponse(serviceResponse))
                {
                    LoadingDialog.CloseDialogoLoading();
                    return;
                }
                if (serviceResponse.Success)
                {
                    string json = JsonConvert.SerializeObject(serviceResponse.ResponseBody);
                    Data.models.Response.User.Retrieve.SearchAccountResponse loginResponse = JsonConvert.DeserializeObject<Data.models.Response.User.Retrieve.SearchAccountResponse>(json);
                    // Only the first returned account supplies both the session email and the
                    // saved account info.
                    string email = loginResponse.accounts[0].email;
                    ValidationUtility.SaveUserSession(email, refresh_token, getProfileBody, "");
                    ValidationUtility.SaveAccountInfo(loginResponse.accounts[0], "CO");
                    // The two flags are set right after the activity is started, within the same
                    // continuation.
                    activity.StartActivity(new Intent(activity, typeof(MainActivity)));
                    DataManager.AfterResetFlow = false;
                    DataManager.ReloadViewResumen = true;
                }
                else
                {
                    ValidationAndroid.ShowErrorMessage(serviceResponse, activity);
                }
            }
        }

        private Data.models.Request.User.Create.GetUserAccountsRequest GetEvvanixIdRequest()
        {
            // Personal id and country are sent as empty strings; the username alone identifies the
            // user.
            Data.models.Request.User.Create.GetUserAccountsRequest getUserAccountsRequest = new Data.models.Request.User.Create.GetUserAccountsRequest()
            {
                username = DataManager.MigrationAccountBody.email,
                personalId = "",
                personalIdCountry = "",
            };
            return getUserAccountsRequest;
        }

        /// <summary>
        /// Actualizar y convertir el request basado en el pais
        /// </summary>
        /// <param name="countryCode">codigo del pais</param>
        /// <returns>objeto para el consumo de service de migracion</returns>
        private Data.models.Request.User.Retrieve.MigrationAutologinRequest MigrationAutologin(string countryCode)
        {
            // Any country other than "CO" returns the default-constructed request with no token or
            // channel.
            Data.models.Request.User.Retrieve.MigrationAutologinRequest migrationAutologinRequest = new Data.models.Request.User.Retrieve.MigrationAutologinRequest();
            if (countryCode == "CO")
            {
                migrationAutologinRequest = new Data.models.Request.User.Retrieve.MigrationAutologinRequest()
                {
                    token = DataManager.MigrationToken,
                    channel = "EVVANIX_APP_COL"
                };
            }
            return migrationAutologinRequest;
        }

        /// <summary>
        /// Actualizar y convertir el request basado en el pais
        /// </summary>
        /// <param name="countryCode">codigo del pais</param>
        /// <returns>objeto para el consumo de service de migracion</returns>
        private static Data.models.Request.User.Retrieve.NotifyUserMigrationRequest NotifyUserRequest(string countryCode)
        {
            // Same pattern: only "CO" sets the token and the Spanish metadata with the app
            // channel.
            Data.models.Request.User.Retrieve.NotifyUserMigrationRequest notifyRequest = new Data.models.Request.User.Retrieve.NotifyUserMigrationRequest();
            if (countryCode == "CO")
            {
                notifyRequest = new Data.models.Request.User.Retrieve.NotifyUserMigrationRequest()
                {
                    token = DataManager.MigrationToken,
                    metadata = new Data.models.Request.User.Create.Metadata()
                    {
                        language = "es_ES",
                        processChannel = "EVVANIX_APP_COL"
                    }
                };
            }
            return notifyRequest;
        }

        /// <summary>
        /// Convierte la cuenta legada al request de merge durante la migracion
        /// </summary>
        /// <param name="legacyAccount">cuenta legada a unir</param>
        /// <returns>objeto para el consumo de service de migracion</returns>
        private static Data.models.Request.User.Retrieve.MergeMigrationRequest MergeMigrationRequest(Account legacyAccount)
        {
            // The migration form carries the migration token along with the legacy credentials;
            // MergeRequest below has no token.
            Data.models.Request.User.Retrieve.MergeMigrationRequest mergeMigrationRequest = new Data.models.Request.User.Retrieve.MergeMigrationRequest()
            {
                token = DataManager.MigrationToken,
                legacyUsername = legacyAccount.username,
                legacyPassword = legacyAccount.password,
                legacyChannel = legacyAccount.legacyChannel,
                channel = "EVVANIX_APP_COL"
            };
            return mergeMigrationRequest;
        }

        /// <summary>
        /// Convierte la cuenta legada al request de merge
        /// </summary>
        /// <param name="legacyAccount">cuenta legada a unir</param>
        /// <returns>objeto para el consumo de service de merge</returns>
        private static Data.models.Request.User.Retrieve.MergeRequest MergeRequest(Account legacyAccount)
        {
            // Legacy username, password and channel come straight from the selected account,
            // including the password typed on the merge screen.
            Data.models.Request.User.Retrieve.MergeRequest mergeRequest = new Data.models.Request.User.Retrieve.MergeRequest()
            {

                legacyUsername = legacyAccount.username,
                legacyPassword = legacyAccount.password,
                legacyChannel = legacyAccount.legacyChannel,
                channel = "EVVANIX_APP_COL"
            };
            return mergeRequest;
        }

        private void EnableButtonNext(Context context, Button btnNext)
        {
            // Enabled style and enabled state are always set together so the look matches what the
            // button accepts.
            btnNext.Background = context.Resources.GetDrawable(Resource.Drawable.button_change_password_background);
            btnNext.SetTextColor(context.Resources.GetColor(Resource.Color.white));
            btnNext.Enabled = true;
        }

        private void DisableButtonNext(Context context, Button btnNext)
        {
            // Disabled style pairs the requesting background and dark grey text with Enabled
            // false.
            btnNext.Background = context.Resources.GetDrawable(Resource.Drawable.button_requesting);
            btnNext.SetTextColor(context.Resources.GetColor(Resource.Color.greyDark));
            btnNext.Enabled = false;
        }
    }
}
