/*
 * Maps each service delegate type to an integer index, and each index to a path set, in three
 * pairs: TYPE_SERVICE with SERVICE_URL for the ESB services, TYPE_SERVICE_UID with SERVICE_URL_UID
 * for the identity services, and SelfReadingServiceDelegate's index into SERVICE_URL_SELFREADING.
 * A delegate reads its entry as SERVICE_URL[TYPE_SERVICE[type]], so each dictionary value and its
 * list position must stay in step. All fields are static and are built by initializers in textual
 * order.
 */
using System;
using System.Collections.Generic;
using Data.models.Environment;
using Data.services.Delegate;

namespace Data.services.Properties
{
    /// <summary>
    /// Routing tables of the services: each delegate type indexes its environment, whose paths
    /// ServiceBase puts behind the host.
    /// </summary>
    public static class ServicesConstants
    {
        /// <summary>
        /// Base URL that replaces the hosts the services name (from the BACKEND_URL setting);
        /// null keeps the code's own hosts.
        /// </summary>
        public static string BackendUrl = System.Environment.GetEnvironmentVariable("BACKEND_URL");

        public static bool crashInServices = false;

        public static readonly List<string> BR_COD_SYSTEM_RIO = new List<string> { "BRGOI", "BRCEA", "BRRIO" };

        /// <summary>
        /// Position is the key: entry i belongs to the type that TYPE_SERVICE maps to i, e.g.
        /// Esb("debt") at 4 for DebtServiceDelegate. SERVICE_OAUTH_URL_UAT below is built from this
        /// list, which works because static initializers run in textual order; placing it above
        /// would call ConvertAll on null and make type initialization fail.
        /// </summary>
        public static readonly List<ModelEnvironment> SERVICE_URL = new List<ModelEnvironment>
        {
            Esb("address"), Esb("agreement"), Esb("client"), Esb("consumption"), Esb("debt"),
            Esb("document"), Esb("email"), Esb("emergencies"), Esb("clientinfo"), Esb("invoice"),
            Esb("payment"), Esb("registrationfast"), Esb("supply"), Esb("unique"), Esb("user"),
            Esb("paymentmethod"), Esb("case"), Esb("notification"), Esb("order")
        };

        /// <summary>
        /// Nineteen ESB entries, 0 to 18, one per SERVICE_URL element. A new service needs its list
        /// entry appended and its type added here with the matching index; a type absent here makes
        /// the delegate's lookup throw KeyNotFoundException. Values are not unique, since
        /// SelfReadingServiceDelegate also has 0, so an index cannot be turned back into a type.
        /// </summary>
        public static readonly Dictionary<Type, int> TYPE_SERVICE = new Dictionary<Type, int>
        {
            { typeof(AddressServiceDelegate), 0 },
            { typeof(AgreementServiceDelegate), 1 },
            { typeof(ClientServiceDelegate), 2 },
            { typeof(ConsumptionServiceDelegate), 3 },
            { typeof(DebtServiceDelegate), 4 },
            { typeof(DocumentServiceDelegate), 5 },
            { typeof(EmailServicesDelegate), 6 },
            { typeof(EmergencyServiceDelegate), 7 },
            { typeof(GetClientInfoDelegate), 8 },
            { typeof(InvoiceServiceDelegate), 9 },
            { typeof(PaymentServiceDelegate), 10 },
            { typeof(RegistrationFastServiceDelegate), 11 },
            { typeof(SupplyServiceDelegate), 12 },
            { typeof(UniqueServiceDelegate), 13 },
            { typeof(UserServiceDelegate), 14 },
            { typeof(PaymentMethodServiceDelegate), 15 },
            { typeof(CaseServiceDelegate), 16 },
            { typeof(NotificationsServicesDelegate), 17 },
            { typeof(OrderServiceDelegate), 18 },
            // Indexes SERVICE_URL_SELFREADING, not SERVICE_URL.
            { typeof(SelfReadingServiceDelegate), 0 }
        };

        /// <summary>
        /// Entries 0 to 10 are indexed through TYPE_SERVICE_UID. Several entries share a BASE_PATH,
        /// like the three migration ones, and differ only in which operation paths they set; unset
        /// paths keep their default values.
        /// </summary>
        public static readonly List<ModelEnvironmentUID> SERVICE_URL_UID = new List<ModelEnvironmentUID>
        {
            new ModelEnvironmentUID { BASE_PATH = "/api/changestatus/oauth2", UPDATE_PATH = "/changestatus/update" },
            new ModelEnvironmentUID { BASE_PATH = "/api/login/oauth2" },
            new ModelEnvironmentUID
            {
                BASE_PATH = "/api/migration/oauth2", CREATE_PATH = "/migration/createAssociate/",
                ASSOCIATE_PATH = "/migration/createPortalAssociate/", NOTIFY_PATH = "/migration/createNotify/"
            },
            new ModelEnvironmentUID
            {
                BASE_PATH = "/api/migration/oauth2", CREATE_PATH = "/migration/createAccount",
                RETRIEVE_PATH = "/migration/retrieveAccount", AUTOLOGIN_PATH = "/migration/createAutologin",
                ASSOCIATE_PATH = "/migration/createReserveAssociate"
            },
            new ModelEnvironmentUID { BASE_PATH = "/api/migration/oauth2", CREATE_PATH = "/migration/createUser" },
            new ModelEnvironmentUID
            {
                BASE_PATH = "/api/profile/oauth2", RETRIEVE_PATH = "/profile/searchAccount",
                CHECK_ACCOUNT_PATH = "/profile/checkAccount"
            },
            new ModelEnvironmentUID
            {
                BASE_PATH = "/api/provisioning/oauth2", UPDATE_PASSWORD_PATH = "/provisioning/changePassword/",
                UPDATE_USERNAME_PATH = "/provisioning/changeUser/", VERIFY_PATH = "/provisioning/createVerifyOTP"
            },
            new ModelEnvironmentUID
            {
                BASE_PATH = "/api/provisioning/oauth2", UPDATE_PASSWORD_PATH = "/provisioning/resetPassword",
                UPDATE_USERNAME_PATH = "/provisioning/resetUsername"
            },
            new ModelEnvironmentUID
            {
                BASE_PATH = "/api/registration/oauth2", CREATE_PATH = "/register/createAccount",
                UPDATE_PATH = "/register/updateIdAccount/", DELETE_PATH = "/register/deleteIdAccount/"
            },
            new ModelEnvironmentUID
            {
                BASE_PATH = "/api/registration/oauth2", RETRIEVE_PATH = "/register/retrieveConsentAccount",
                RETRIEVE_ENELID_PATH = "/register/retrieveConsentIdAccount/", UPDATE_PATH = "/register/updateConsentIdAccount/"
            },
            new ModelEnvironmentUID
            {
                BASE_PATH = "/api/registration/oauth2", REQUEST_PATH = "/register/createRequestOTP",
                VERIFY_PATH = "/register/createVerifyOTP"
            },
            // 11: the key-id account search of MigrationAccountServiceDelegate.GetUserKeyIdAccounts.
            new ModelEnvironmentUID { BASE_PATH = "/api/migration/oauth2", RETRIEVE_PATH = "/migration/retrieveAccountKeyId" },
            // 12: the key-id OTP of RegisterOTPServiceDelegate.SendOTPKeyId.
            new ModelEnvironmentUID { BASE_PATH = "/api/registration/oauth2", REQUEST_PATH = "/register/createRequestOTPKeyId" }
        };

        /// <summary>
        /// Eleven types, 0 to 10; entries 11 and 12 of SERVICE_URL_UID have no type here.
        /// </summary>
        public static readonly Dictionary<Type, int> TYPE_SERVICE_UID = new Dictionary<Type, int>
        {
            { typeof(ChangeStatusServiceDelegate), 0 },
            { typeof(LoginServiceDelegate), 1 },
            { typeof(MigrationAccountEvvanixIdServiceDelegate), 2 },
            { typeof(MigrationAccountServiceDelegate), 3 },
            { typeof(MigrationLegacyServiceDelegate), 4 },
            { typeof(ProfileServiceDelegate), 5 },
            { typeof(ProvisioningChangeServiceDelegate), 6 },
            { typeof(ProvisioningResetServiceDelegate), 7 },
            { typeof(RegisterAccountServiceDelegate), 8 },
            { typeof(RegisterConsentServiceDelegate), 9 },
            { typeof(RegisterOTPServiceDelegate), 10 }
        };

        /// <summary>
        /// One entry, reached through TYPE_SERVICE's index 0 for SelfReadingServiceDelegate; its
        /// production and UAT token paths are the same.
        /// </summary>
        public static readonly List<ModelEnvironmentSelfReading> SERVICE_URL_SELFREADING = new List<ModelEnvironmentSelfReading>
        {
            new ModelEnvironmentSelfReading
            {
                BASE_PATH_PRD = "/selfreading/token", BASE_PATH_UAT = "/selfreading/token",
                GET1_PATH = "/selfreading/task", GET2_PATH = "/selfreading/image",
                PUT1_PATH = "/selfreading/upload", PUT2_PATH = "/selfreading/process",
                POST_PATH = "/selfreading/create"
            }
        };

        /// <summary>Token URLs of the UAT gateway, by TYPE_SERVICE index.</summary>
        public static readonly List<string> SERVICE_OAUTH_URL_UAT = SERVICE_URL.ConvertAll(e => e.BASE_PATH_UAT);

        /// <summary>Where the Facebook login on Android returns its code, by country.</summary>
        public static string GetFBRedirect(bool prd, string country) => "http://app-redirect.example:3333/android/" + country.ToLower();

        /// <summary>
        /// Builds an ESB path set from one service name: Esb("debt") gives "/debt/token" for both
        /// token paths, plus "/debt/create", "/debt/retrieve", "/debt/update" and "/debt/delete". A
        /// new object is built per call, so list entries share no instance.
        /// </summary>
        static ModelEnvironment Esb(string service) => new ModelEnvironment
        {
            BASE_PATH_PRD = "/" + service + "/token",
            BASE_PATH_UAT = "/" + service + "/token",
            CREATE_PATH = "/" + service + "/create",
            RETRIEVE_PATH = "/" + service + "/retrieve",
            UPDATE_PATH = "/" + service + "/update",
            DELETE_PATH = "/" + service + "/delete"
        };
    }
}
