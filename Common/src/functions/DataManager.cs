using System.Collections.Generic;
using Data.models.Request.User.Create;
using Data.models.Request.User.Retrieve;
using Data.models.Response.ClientInfo;
using Data.models.Response.User.Create;
using Data.models.Response.User.Retrieve;
using Data.models.Response.User.Update;
using Data.models.Security;
using Data.models.Session;
using Realms;

namespace Common.functions
{
    /// <summary>
    /// Process-wide state shared by every layer: the local Realm store and the values one screen
    /// leaves for the next (registration, recovery, merge and login flows). Each value keeps the
    /// last assignment until it is replaced; nothing here is persisted.
    /// </summary>
    public static class DataManager
    {
        /// <summary>
        /// The default local store; every call returns the same instance.
        /// </summary>
        public static Realm RealmInstance => Realm.GetInstance();

        /// <summary>
        /// In-memory copy of the pinned certificate domains, filled by SecurityHelper.WriteKeys.
        /// </summary>
        public static SSLPinningKeys SSLValues { get; set; }

        #region Session

        /// <summary>
        /// Id of the account being registered or migrated, as returned by the account service.
        /// </summary>
        public static string EvvanixId { get; set; }

        /// <summary>
        /// The signed-in account, set by ValidationUtility.SaveAccountInfo.
        /// </summary>
        public static AccountInfoResponse AccountInfoResponse { get; set; }

        public static DataSession SessionData { get; set; }

        public static LoginBody LoginData { get; set; }

        public static bool LoginSilence { get; set; }

        public static bool SocialLogin { get; set; }

        public static string socialProvider { get; set; }

        public static bool FromUserManagement { get; set; }

        public static bool AfterResetFlow { get; set; }

        #endregion

        #region Registration

        public static string DocumentNumber { get; set; }

        public static string DocumentType { get; set; }

        public static string Email { get; set; }

        public static string Password { get; set; }

        public static string Phone { get; set; }

        public static NewAccountBodyUniqueId CreateAccountBody { get; set; }

        /// <summary>
        /// Consents JSON (a RetrieveConsentsResponse) loaded on the public home.
        /// </summary>
        public static string UserConsents { get; set; }

        public static GetUserAccountsResponse UserAccounts { get; set; }

        public static GetUserKeyIdAccountsResponse UserKeyIdAccounts { get; set; }

        public static ResponseBodyClientInfo ClientInfoResponse { get; set; }

        public static bool isGetClienInfo { get; set; }

        public static bool isEmailClientInfo { get; set; }

        public static bool isPhoneClientInfo { get; set; }

        public static bool isMailGetClienInfo { get; set; }

        public static bool isPhoneGetClienInfo { get; set; }

        public static string CCgetClienInfo { get; set; }

        public static string CCNumbergetClienInfo { get; set; }

        public static string MailgeClienInfo { get; set; }

        public static string PhonegeClienInfo { get; set; }

        #endregion

        #region Recovery and username change

        /// <summary>
        /// Usernames of the account by kind: "EMAIL", "PHONE" and "KEYID".
        /// </summary>
        public static Dictionary<string, string> usernames { get; set; }

        /// <summary>
        /// Kind ("EMAIL" or "PHONE") and value of the username being recovered or changed.
        /// </summary>
        public static KeyValuePair<string, string> resetUsername { get; set; }

        /// <summary>
        /// Kind ("EMAIL" or "PHONE") and value of the contact used for a password reset.
        /// </summary>
        public static KeyValuePair<string, string> resetID { get; set; }

        public static string NewUsername { get; set; }

        /// <summary>
        /// Id of the last one-time code sent; the verification step sends it back.
        /// </summary>
        public static string VerificationID { get; set; }

        public static RecoverPasswordResponse DataObjetRecoverPasswordResponse { get; set; }

        #endregion

        #region Migration and merge

        public static MigrationAccountBody MigrationAccountBody { get; set; }

        public static string MigrationToken { get; set; }

        /// <summary>
        /// Legacy accounts chosen for merging; rebuilt by the merge screen on every attempt.
        /// </summary>
        public static List<Account> MergeAccounts { get; set; } = new List<Account>();

        public static Account UniqueIDAccount { get; set; }

        #endregion

        #region Private zone

        public static bool ReloadViewResumen { get; set; }

        public static bool SelectedRowSupply { get; set; }

        /// <summary>
        /// Id key and URL of the last payment receipt PDF; see Functions.storeIdKeyOrUrlPDF.
        /// </summary>
        public static string idKeyPDF { get; set; }

        public static string UrlPDF { get; set; }

        public static string AdobeSelfReadingTypeAnd { get; set; }

        #endregion
    }
}
