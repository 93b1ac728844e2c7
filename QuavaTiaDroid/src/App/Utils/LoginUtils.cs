using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Bussiness.Base;
using Bussiness.Facade;
using Common.Exceptions;
using Common.functions;
using Common_Android.CrossSectionalComponents.CrossComponents;
using Data.models.Request.User.Create;
using Data.models.Request.User.Retrieve;
using Data.models.Response.User.Create;
using Data.models.Response.User.Retrieve;
using Data.models.Session;
using Data.services.Result;
using QuavaTia.Droid.App.Merge;
using QuavaTia.Droid.App.SSLExceptionManager;
using QuavaTia.Droid.Modules.Firebase;
using Newtonsoft.Json;
using Plugin.CurrentActivity;
using Xamarin.Essentials;

namespace QuavaTia.Droid.App.Utils
{
    /// <summary>
    /// The service side of the login flows (password, biometric and social). Each step leaves its
    /// result in DataManager for the next one: the typed credentials in LoginData, the session in
    /// SessionData, the account in AccountInfoResponse and the legacy migration token in
    /// MigrationToken. A step that ends in an error the user must see throws ServiceErrorException
    /// or NoInternetConnectionException with the dialog text; the callers show it.
    /// </summary>
    public static class LoginUtils
    {
        private const string COUNTRY = "CO";
        private const string CHANNEL = "EVVANIX_APP_COL";

        /// <summary>
        /// SecureStorage keys of the credentials read back by the biometric login.
        /// </summary>
        private const string KEY_USERNAME = "loginUsername";
        private const string KEY_PASSWORD = "loginPassword";

        /// <summary>
        /// exuid header of the last rejected password login of a legacy account; GetLegacyUser
        /// sends it back.
        /// </summary>
        private static string legacyExuid;

        /// <summary>
        /// Password login. True when the token endpoint accepted the credentials and the account
        /// was stored as the session. False when the account belongs to the legacy store (status
        /// 444) or the SSL process took over; any other failure throws with its message. A typed
        /// username gets the Colombian phone prefix when it reads as a mobile; a stored one is sent
        /// as it stands (addPhonePrefix false).
        /// </summary>
        public static async Task<bool> CallServiceLogin(string username, string password, bool addPhonePrefix = true)
        {
            legacyExuid = string.Empty;
            LoginBody loginBody = new LoginBody
            {
                grant_type = "password",
                username = addPhonePrefix ? TransverseUtilitiesAndroid.AddPrefixToPhoneCO(username) : username,
                password = password,
                scope = "openid"
            };
            DataManager.LoginData = loginBody;

            ServiceResponse response = await BusinessBase<UserBusinessFacade>.Instance.LoginUser(loginBody, COUNTRY);

            if (await SSLExceptionManagerCore.RetrieveResponse(response, false))
            {
                return false;
            }

            if (response.Success)
            {
                string json = JsonConvert.SerializeObject(response.ResponseBody);
                DataSession dataSession = JsonConvert.DeserializeObject<DataSession>(json);
                DataManager.SessionData = dataSession;
                DataManager.SocialLogin = false;
                DataManager.FromUserManagement = true;
                // A normal login leaves no migration pending, so a merge afterwards uses the
                // plain merge endpoint.
                DataManager.MigrationToken = string.Empty;

                await SearchAccountInfo(dataSession.refresh_token, new GetProfileBody(), loginBody.username);
                return true;
            }

            if (response.StatusCode == 444)
            {
                legacyExuid = response.ResponseBody?.ToString();
                return false;
            }

            throw ResponseException(response);
        }

        /// <summary>
        /// Looks the account up by username and stores it with the given refresh token as the
        /// local session (and its username as DataManager.UniqueIDAccount). The profile is stored
        /// as given (an empty one after a login).
        /// </summary>
        public static async Task SearchAccountInfo(string refreshToken, GetProfileBody getProfileBody, string username)
        {
            GetUserAccountsRequest request = new GetUserAccountsRequest
            {
                username = username,
                personalId = "",
                personalIdCountry = ""
            };

            ServiceResponse response = await BusinessBase<UserBusinessFacade>.Instance.SearchAccountInfo(request, COUNTRY, FirebaseRemoteConfigValues.EncryptionKeyUat);

            if (await SSLExceptionManagerCore.RetrieveResponse(response, false))
            {
                return;
            }

            if (!response.Success)
            {
                throw ResponseException(response);
            }

            string json = JsonConvert.SerializeObject(response.ResponseBody);
            SearchAccountResponse searchAccountResponse = JsonConvert.DeserializeObject<SearchAccountResponse>(json);
            if (searchAccountResponse.accounts == null || searchAccountResponse.accounts.Length == 0)
            {
                throw new ServiceErrorException(CommonsConstantsCO.MESSAGE_DIALOG_INVALIDDATA);
            }

            ValidationUtility.SaveUserSession(username, refreshToken, getProfileBody, "");
            ValidationUtility.SaveAccountInfo(searchAccountResponse.accounts[0], COUNTRY);
            // The session's username is the one the reverse merge screen signs in with.
            DataManager.UniqueIDAccount = new Account { username = username };
        }

        /// <summary>
        /// True when every required consent of the account is given. Otherwise the account's
        /// consents are left in DataManager.UserConsents for the consent completion screen.
        /// </summary>
        public static async Task<bool> CheckUserConsents(AccountInfoResponse account)
        {
            RetrieveConsentsRequest request = new RetrieveConsentsRequest
            {
                Group = "48",
                Channel = CHANNEL,
                Language = "es_ES"
            };

            ServiceResponse response = await BusinessBase<UserBusinessFacade>.Instance.RetrieveUserConsents(request, account.evvanixId);

            if (await SSLExceptionManagerCore.RetrieveResponse(response, false))
            {
                return false;
            }

            if (!response.Success)
            {
                throw ResponseException(response);
            }

            string json = JsonConvert.SerializeObject(response.ResponseBody);
            RetrieveConsentsResponse consents = JsonConvert.DeserializeObject<RetrieveConsentsResponse>(json);
            bool satisfied = consents.Consents == null || consents.Consents.Where(consent => consent.Required).All(consent => consent.Given);

            if (!satisfied)
            {
                DataManager.UserConsents = json;
            }
            return satisfied;
        }

        /// <summary>
        /// Brings the customer profile of the account onto the stored session. False when the
        /// profile could not be read, which the login screen reports with its own dialog.
        /// </summary>
        public static async Task<bool> SalesforceSynchronization(AccountInfoResponse account)
        {
            ServiceResponse response = await BusinessBase<UserBusinessFacade>.Instance.GetProfile(GetUsername(account), string.Empty);

            if (await SSLExceptionManagerCore.RetrieveResponse(response, false))
            {
                return false;
            }

            if (!response.Success)
            {
                return false;
            }

            GetProfileResponse profileResponse = (GetProfileResponse)response.ResponseBody;
            UserSession userSession = DataManager.RealmInstance.All<UserSession>().FirstOrDefault();
            if (userSession != null)
            {
                ValidationUtility.SaveUserSession(userSession.Username, userSession.Password, profileResponse.Body, userSession.TypeDocument);
            }
            return true;
        }

        /// <summary>
        /// True when the signed-in account has no legacy account left to merge. When it has, the
        /// merge screen is opened over the current screen and the result is false, so the caller
        /// does not go on to the main screen.
        /// </summary>
        public static async Task<bool> CheckMergeAccounts()
        {
            AccountInfoResponse account = DataManager.AccountInfoResponse;
            GetUserAccountsRequest request = new GetUserAccountsRequest
            {
                username = GetUsername(account),
                personalId = "",
                personalIdCountry = ""
            };

            ServiceResponse response = await BusinessBase<UserBusinessFacade>.Instance.GetUserAccounts(request, COUNTRY, FirebaseRemoteConfigValues.EncryptionKeyUat);

            if (await SSLExceptionManagerCore.RetrieveResponse(response, false))
            {
                return false;
            }

            if (!response.Success)
            {
                throw ResponseException(response);
            }

            string json = JsonConvert.SerializeObject(response.ResponseBody);
            GetUserAccountsResponse accounts = JsonConvert.DeserializeObject<GetUserAccountsResponse>(json);

            if (!accounts.Users.Any(user => !user.isEvvanixId))
            {
                return true;
            }

            DataManager.UserAccounts = accounts;
            Activity activity = CrossCurrentActivity.Current.Activity;
            activity.StartActivity(new Intent(activity, typeof(MergeActivity)));
            return false;
        }

        /// <summary>
        /// After a password login rejected as a legacy account: checks the typed credentials
        /// against the legacy store and keeps the migration token it returns.
        /// </summary>
        public static async Task GetLegacyUser()
        {
            GetLegacyUserRequest request = new GetLegacyUserRequest
            {
                username = DataManager.LoginData.username,
                password = DataManager.LoginData.password,
                exuid = legacyExuid,
                channel = CHANNEL
            };

            ServiceResponse response = await BusinessBase<UserBusinessFacade>.Instance.GetLegacyUser(request);

            if (await SSLExceptionManagerCore.RetrieveResponse(response, false))
            {
                return;
            }

            if (!response.Success)
            {
                throw ResponseException(response);
            }

            string json = JsonConvert.SerializeObject(response.ResponseBody);
            GetLegacyUserResponse legacyUser = JsonConvert.DeserializeObject<GetLegacyUserResponse>(json);
            DataManager.MigrationToken = legacyUser.token;
        }

        /// <summary>
        /// Looks up the accounts of the legacy username. When one of them is already an account of
        /// the new store, the user is signed in to it with the migration token and the result is
        /// true. Otherwise the accounts are left in DataManager.UserAccounts and the result is
        /// false: the user still has to complete the migration.
        /// </summary>
        public static async Task<bool> GetUserAccounts(string country)
        {
            GetUserAccountsRequest request = new GetUserAccountsRequest
            {
                username = DataManager.LoginData.username,
                personalId = "",
                personalIdCountry = ""
            };

            ServiceResponse response = await BusinessBase<UserBusinessFacade>.Instance.GetUserAccounts(request, country, FirebaseRemoteConfigValues.EncryptionKeyUat);

            if (await SSLExceptionManagerCore.RetrieveResponse(response, false))
            {
                return false;
            }

            if (!response.Success)
            {
                throw ResponseException(response);
            }

            string json = JsonConvert.SerializeObject(response.ResponseBody);
            GetUserAccountsResponse accounts = JsonConvert.DeserializeObject<GetUserAccountsResponse>(json);
            DataManager.UserAccounts = accounts;

            User migratedUser = accounts.Users.FirstOrDefault(user => user.isEvvanixId);
            if (migratedUser == null)
            {
                return false;
            }

            MigrationAutologinRequest autologinRequest = new MigrationAutologinRequest
            {
                token = DataManager.MigrationToken,
                channel = CHANNEL
            };
            ServiceResponse autologinResponse = await BusinessBase<UserBusinessFacade>.Instance.MigrationAutologin(autologinRequest);

            if (await SSLExceptionManagerCore.RetrieveResponse(autologinResponse, false))
            {
                return false;
            }

            if (!autologinResponse.Success)
            {
                throw ResponseException(autologinResponse);
            }

            string autologinJson = JsonConvert.SerializeObject(autologinResponse.ResponseBody);
            AutologinResponse login = JsonConvert.DeserializeObject<AutologinResponse>(autologinJson);
            DataManager.FromUserManagement = true;

            string username = string.IsNullOrEmpty(migratedUser.usernames?.email) ? migratedUser.usernames?.phoneNumber : migratedUser.usernames.email;
            await SearchAccountInfo(login.accessToken, new GetProfileBody(), username);
            return !SSLExceptionManagerCore.IsRunningProcess();
        }

        /// <summary>
        /// Keeps the credentials of the last successful password login for the biometric login.
        /// </summary>
        public static async Task StoreUserCredentials(string username, string password)
        {
            await SecureStorage.SetAsync(KEY_USERNAME, username);
            await SecureStorage.SetAsync(KEY_PASSWORD, password);
        }

        /// <summary>
        /// The credentials kept by StoreUserCredentials; null values when none were kept.
        /// </summary>
        public static async Task<(string username, string password)> GetUserCredentials()
        {
            string username = await SecureStorage.GetAsync(KEY_USERNAME);
            string password = await SecureStorage.GetAsync(KEY_PASSWORD);
            return (username, password);
        }

        /// <summary>
        /// The username of an account: its e-mail, or its phone when it has no e-mail.
        /// </summary>
        private static string GetUsername(AccountInfoResponse account)
        {
            return string.IsNullOrEmpty(account.email) ? account.phoneNumber : account.email;
        }

        /// <summary>
        /// The exception carrying the dialog text of a failed response: no connection (-1) gives
        /// NoInternetConnectionException, anything else ServiceErrorException.
        /// </summary>
        private static System.Exception ResponseException(ServiceResponse response)
        {
            if (response.StatusCode == ResponseStatusCode.Fail)
            {
                return new NoInternetConnectionException(CommonsConstantsCO.MESSAGE_DIALOG_WITHOUTCONNECTION);
            }
            return new ServiceErrorException(ValidationAndroid.GetResponseErrorMessage(response));
        }
    }
}
