/*
 * Holds the string constants used as analytics event names, property keys and property values,
 * plus two pure selectors that turn a production flag into an environment string. Callers reach
 * each value through a nested holder, for example AdobeProperties.Events.LOGIN. Nothing here keeps
 * state or needs calls in any order, and the same flag always yields the same constant.
 */
namespace QuavaTia.Droid.App.AdobeAnalytics
{
    /// <summary>
    /// Static container: it can't be instantiated, so every member is reached through the type
    /// name.
    /// </summary>
    public static class AdobeProperties
    {
        /// <summary>
        /// Returns one of the two private Enviroments constants. false gives
        /// "ADOBE_LAUNCH_ENVIRONMENT_ID_STAGING" and true gives
        /// "ADOBE_LAUNCH_ENVIRONMENT_ID_PRODUCTION". The result is that constant text itself, not a
        /// value looked up anywhere.
        /// </summary>
        public static string getEnviromentID(bool isProduction)
        {
            // Staging is the default branch, and production is chosen only when the flag is true.
            if (!isProduction)
            {
                return Enviroments.ENVIROMENT_ID_STAGING;
            }
            return Enviroments.ENVIROMENT_ID_PRODUCTION;

        }
        public const string ADOBE_TRANSACTION = "ADOBE_TRANSACTION";
        
        /// <summary>
        /// Private nested class: outside AdobeProperties its two constants are reachable only
        /// through getEnviromentID.
        /// </summary>
        private class Enviroments
        {
            public const string ENVIROMENT_ID_STAGING = "ADOBE_LAUNCH_ENVIRONMENT_ID_STAGING";
            public const string ENVIROMENT_ID_PRODUCTION = "ADOBE_LAUNCH_ENVIRONMENT_ID_PRODUCTION";
        }
        /// <summary>
        /// Event names come in two styles: short tokens such as "loginOK" or "registration-start",
        /// and colon-separated paths such as "app:co:selfreading:selfreading:step1". Every caller
        /// receives the exact string, so a changed spelling changes the name used everywhere.
        /// </summary>
        public class Events
        {
            public const string LOGIN = "login";
            public const string PASSWORD_RECOVERY = "password_recovery";
            public const string PASSWORD_RECOVERY_COMPLETE = "password_recovery_complete";
            public const string USERNAME_RECOVERY = "username_recovery";
            public const string USERNAME_RECOVERY_COMPLETE = "username_recovery_complete";
            public const string REGISTRATION_CLICK = "registration-click";
            public const string REGISTRATION_START = "registration-start";
            public const string REGISTRATION_STEP2 = "registration-step2";
            public const string REGISTRATION_STEP3 = "registration-step3";
            public const string REGISTRATION_COMPLETED = "registration-complete";
            public const string REGISTRATION_FAILED = "registration-ko";
            public const string PAYMENT_START = "payment-start";
            public const string PAYMENT_COMPLETE = "payment-ok";
            public const string PAYMENT_FAILED = "payment-ko";
            /// <summary>
            /// These two use camel-case tokens ("loginKO", "loginOK"), unlike the dash-separated
            /// registration and payment names above.
            /// </summary>
            public const string LOGIN_FAILED = "loginKO";
            public const string LOGIN_OK = "loginOK";

            public const string EBILLING_LIST = "app:ch:ebilling activation:list";
            public const string EBILLING_UPDATE_STEP_1 = "app:co:mi evvanix:ebilling update:step1";
            public const string EBILLING_UPDATE_OK = "app:co:mi evvanix:ebilling update:stepOK";
            public const string EBILLING_UPDATE_KO = "app:co:mi evvanix:ebilling update:stepKO";

            public const string EBILLING_ACTIVATION_STEP_1 = "app:co:mi evvanix:ebilling activation:step1";
            public const string EBILLING_ACTIVATION_OK = "app:co:mi evvanix:ebilling activation:stepOK";
            public const string EBILLING_ACTIVATION_KO = "app:co:mi evvanix:ebilling activation:stepKO";

            public const string PAYMENT_REALIZAR_PAGO = "clickRealizarPago";
            public const string PAYMENT_STEP_1 = "app:co:prelogin-home:payment:step1";
            public const string PAYMENT_STEP_2 = "app:co:prelogin-home:payment:step2";
            public const string PAYMENT_STEP_3 = "app:co:prelogin-home:payment:step3";
            /// <summary>
            /// PAYMENT_CLICK_PAGAR and PAYMENT_CLICK_PAGAR_PRIVATE below both hold "clickPagar", so
            /// the two can't be told apart by value.
            /// </summary>
            public const string PAYMENT_CLICK_PAGAR = "clickPagar";
            public const string PAYMENT_STEP_OK = "app:co:prelogin-home:payment-stepOK";
            public const string PAYMENT_STEP_KO = "app:co:prelogin-home:payment-stepKO";

            /// <summary>
            /// The _PRIVATE steps use the path "app:co:payment:payment" in place of
            /// "app:co:prelogin-home:payment". PAYMENT_STEP_OK above ends in "payment-stepOK" with
            /// a dash, while PAYMENT_STEP_OK_PRIVATE ends in ":stepOK".
            /// </summary>
            public const string PAYMENT_STEP_1_PRIVATE = "app:co:payment:payment:step1";
            public const string PAYMENT_STEP_2_PRIVATE = "app:co:payment:payment:step2";
            public const string PAYMENT_STEP_3_PRIVATE = "app:co:payment:payment:step3";
            public const string PAYMENT_CLICK_PAGAR_PRIVATE = "clickPagar";
            public const string PAYMENT_STEP_OK_PRIVATE = "app:co:payment:payment:stepOK";
            public const string PAYMENT_STEP_KO_PRIVATE = "app:co:payment:payment:stepKO";
            public const string SELF_READING_STEP_1 = "app:co:selfreading:selfreading:step1";
            public const string SELF_READING_STEP_2 = "app:co:selfreading:selfreading:step2";
            public const string SELF_READING_STEP_3 = "app:co:selfreading:selfreading:step3";

            public const string SELF_READING_STEP_OK = "app:co:selfreading:selfreading:stepOK";
            public const string SELF_READING_STEP_KO = "app:co:selfreading:selfreading:stepKO";

            public const string BILL_DOWNLOAD_STEP_OK = "downloadBillOK";
            public const string BILL_DOWNLOAD_STEP_KO = "downloadBillKO";
        }
        /// <summary>
        /// Property keys: the first group is snake_case, such as "page_name", and the later groups
        /// are camel case, such as "digitalProperty".
        /// </summary>
        public class Properties
        {
            public const string PAGE_NAME = "page_name";
            public const string PAGE_SECTION = "page_section";
            public const string USER_ID = "user_id";
            public const string APP_VERSION = "app_version";
            public const string COUNTRY_STATE = "country_state";
            public const string USER_TYPE = "user_type";
            public const string LOGIN_TYPE = "login_type";
            public const string LAYOUT = "layout";
            public const string APP_ENVIROMENT = "app_enviroment";
            public const string USER_LOGIN_STATUS = "user_login_status";
            public const string PAGE_LANG = "page_lang";

            public const string DIGITAL_PROPERTY = "digitalProperty";
            public const string SERVER = "server";
            public const string PROCESS_TYPE = "processType";
            public const string LOGIN_NATURE = "loginNature";
            public const string USER_UNIQUE_ID= "userUniqueID";

            public const string ERROR_CODE = "errorCode";
            public const string ERROR_MESSAGE = "errorMessage";

            /// <summary>
            /// The _KO and _OK pairs are equal. Both login-type keys are "loginType", both
            /// user-type keys are "userType", and both match neither LOGIN_TYPE nor USER_TYPE
            /// above, which use underscores.
            /// </summary>
            public const string LOGIN_TYPE_KO = "loginType";
            public const string USER_TYPE_KO = "userType";
            public const string LOGIN_TYPE_OK = "loginType";
            public const string USER_TYPE_OK = "userType";

            public const string PROCESS_NAME = "processName";
            public const string PROCESSE_NGAGEMENT_MI_EVVANIX = "mienel-facturavirtual";

            /// <summary>
            /// PROCESSE_NGAGEMENT_HOME_BANNER and PROCESSE_NGAGEMENT_PAYMENT_HOME_BANNER both hold
            /// "home-banner".
            /// </summary>
            public const string PROCESSE_NGAGEMENT_HOME_BANNER = "home-banner";

            public const string PROCESSE_NGAGEMENT_PAYMENT_HOME_BANNER = "home-banner";

            public const string PAYMENT_SECTION = "payment-section";
        }
        /// <summary>
        /// All values are lower case, and RIO is the only one containing spaces.
        /// </summary>
        public class CountriesTypes
        {
            public const string COLOMBIA = "colombia";
            public const string PERU = "peru";
            public const string CHILE = "chile";
            public const string GOIAS = "goias";
            public const string RIO = "rio de janeiro";

        }
        public class UserTypes
        {
            public const string BUSINESS = "business";
            public const string PRIVATE = "private";
        }
        public class LoginTypes
        {
            public const string EMAIL = "email";
            public const string CELL = "cell";
            public const string GOOGLE = "google";
            public const string FACEBOOCK = "facebook";
            public const string APPLE = "apple";
        }
        public class LayoutsTypes
        {
            public const string TABLET = "tablet";
            public const string MOBILE = "mobile";
        }
        /// <summary>
        /// Short environment labels, a counterpart to getEnviromentID, which returns longer key
        /// strings.
        /// </summary>
        public class EnviromentsTypes
        {
            public const string STAGING = "staging";
            public const string PROD = "prod";
            /// <summary>
            /// Same rule as getEnviromentID: true gives "prod", and any other flag gives "staging".
            /// </summary>
            public static string getEnviromentType(bool isProduction)
            {
                if (!isProduction)
                {
                    return STAGING;
                }
                return PROD;
            }
            
        }
        /// <summary>
        /// Both values contain a space, "logged in" and "not logged".
        /// </summary>
        public class LoggedStatusTypes
        {
            public const string LOGGED_IN = "logged in";
            public const string NOT_LOGGED = "not logged";
        }
        public class LanguagesTypes
        {
            public const string LANG_ES = "es";
            public const string LANG_PT = "pt";
        }
        /// <summary>
        /// The only static holder among the nested classes; the others are plain classes that hold
        /// only constants.
        /// </summary>
        public static class Values
        {
            public const string APP = "app";
            public const string TRANSACTIONAL = "transactional";
            public const string STRONG = "strong";
            public const string LOGIN = "login";
            public const string EMPTY = "";
        }
    }
}
