/*
 * Holds the fixed strings shared by the business layer: client types, origin and channel codes,
 * operation names grouped by area, and mail settings. Lookup tables link country codes to names
 * and to origin-system codes. They also link origin-system codes to backend system names, so a
 * country key can be followed through ORIGIN_SYSTEM into SYSTEM_CODES_old. EvvanixID is the only
 * member with behaviour: on each call it reads the first stored AccountInfo record and returns its
 * identifier or an empty string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Data.models.Response.User.Retrieve;

namespace Bussiness.Properties
{
    /// <summary>
    ///  Business constants class
    /// </summary>
    public static class BusinessConstants
    {
        #region Constants

        /// <summary>
        /// Being const, these strings are copied into every assembly compiled against them, so a
        /// changed value reaches callers only after they are rebuilt.
        /// </summary>
        public const string CLIENT_TYPE = "Persona";
        public const string CLIENT_TYPE_ENTERPRISE = "Empresa";
        public const string ORIGIN = "ONEHUB";
        public const string ORIGIN_APP = "APP";
        /// <summary>
        /// CANAL and CASE_UPDATE_CHANNEL hold the same value but are separate constants, so
        /// changing one leaves the other as it was.
        /// </summary>
        public const string CANAL = "CAN002";
        public const string COL = "COL";

        /// <summary>
        /// User methods
        /// </summary>
        public const string USER_CHECK_CREDENTIAL = "checkCredential";

        /// <summary>
        /// The value, not the constant name, is what each string carries. For example,
        /// INVOICE_RETRIVE_GET_EXPRESS_INVOICE holds getFacturaExpress and GET_AL_TASKS holds
        /// Getaltasks, so a name does not predict its value's wording or letter case.
        /// </summary>
        public const string USER_GET_PROFILE = "getProfile";
        public const string USER_GET_USER_CONTRACT_INFO = "getUserContractInfo";
        public const string USER_CREATE_NEW_ACCOUNT = "createNewAccount";
        public const string USER_ADD_ADDRESS = "addAddress";
        public const string USER_CREATE_NEW_SOCIAL_ACCOUNT = "createNewSocialAccount";
        public const string USER_ACTIVATE_ACCOUNT = "activateAccount";
        public const string USER_SET_PROFILE = "setProfile";
        public const string USER_RECOVER_PASSWORD = "recoverPassword";
        public const string USER_CHANGE_EMAIL = "changeEmail";
        public const string USER_SET_PASSWORD = "setPassword";
        public const string USER_SET_CONSENTS = "setConsents";
        public const string USER_SET_ADDRESS = "setAddress";
        public const string USER_CHECK_CLIENT_NUMBER = "checkClientNumber";
        public const string USER_SEND_MAIL = "sendMail";
        public const string USER_CHANGE_PASSWORD = "changePassword";
        public const string USER_CREATE_REGISTRATION_FAST = "registrationFast";
        public const string USER_GET_CLIENT_INFO = "getClientInfo";

        /// <summary>
        /// Invoice methods
        /// </summary>
        public const string INVOICE_CREATE_SUBSCRIBE_DIGITAL_INVOICE = "subscribeDigitalInvoice";
        public const string INVOICE_DELETE_UNSUBSCRIBE_DIGITAL_INVOICE = "unSubscribeDigitalInvoice";
        public const string INVOICE_RETRIVE_GET_DIGITAL_INVOICE_STATUS = "getDigitalInvoicesStatus";
        public const string INVOICE_RETRIVE_GET_HISTORICAL_INVOICE = "getHistoricalInvoices";
        public const string INVOICE_RETRIVE_GET_INVOICE_EXPIRY_DATE = "getInvoiceExpiryDate";
        public const string INVOICE_RETRIVE_GET_INVOICE_DETAIL = "getDigitalInvoiceDetail";
        public const string INVOICE_RETRIVE_GET_BILL = "getBill";
        public const string INVOICE_RETRIVE_GET_EXPRESS_INVOICE = "getFacturaExpress";
        public const string INVOICE_RETRIVE_GET_CALENDAR = "getinvoiceCalendar";
        public const string INVOICE_UPDATE_SET_INVOICE_EXPIRY_DATE = "setInvoiceExpiryDate";
        public const string INVOICE_UPDATE_DIGITAL_INVOICE = "updateDigitalInvoice";

        /// <summary>
        /// SUPPLY
        /// </summary>
        public const string SUPPLY_RETRIEVE_SUPPLYDETAIL = "getSupplyDetail";
        public const string SUPPLY_RETRIEVE_GET_SUPPLY = "getSupplies";
        public const string SUPPLY_CREATE_ADD_SUPPLY = "addSupply";
        public const string SUPPLY_DELETE_REMOVE_SUPPLY = "removeSupply";
        public const string SUPPLY_RETRIEVE_SUPPLYINFO = "getSupplyInfo";
        public const string SUPPLY_RETRIEVE_GENERALDATA = "getSupplyGeneralData";
        public const string SUPPLY_RETRIEVE_FAILURE_HOME = "getCorteEnergia";

        /// <summary>
        /// CONSUMPTION
        /// </summary>
        public const string CONSUMPTION_RETRIVE_HISTORIAL_CONSUMPTION = "getHistoricalConsumptions";

        /// <summary>
        /// CASE
        /// </summary>
        public const string CASE_CREATE_REQUESTS = "newRequest";
        public const string CASE_CREATE_REQUESTS_EMERGENCIES = "newRequestEmergencies";
        public const string CASE_GET_REQUESTS = "getRequests";
        public const string CASE_UPDATE_REQUESTS = "updateRequest";
        public const string CASE_METER_READING = "newMeterReading";

        public const string CASE_UPDATE_CHANNEL = "CAN002";

        // PAYMENTS

        public const string HISTORICAL_PAYMENTS = "getHistoricalPayments";
        public const string PAYMENT_RECEIPT = "getPaymentReceipt";
        public const string PAYMENT_POINTS = "getPaymentPoints";

        // NOTIFICATIONS
        public const string NOTIFICATIONS = "getNotifications";
        public const string NOTIFICATIONS_UPDATED = "updateNotifications";

        /// <summary>
        /// Agreement methods
        /// </summary>
        public const string AGREEMENT_SIMULATION = "getAgreementSimulation";
        public const string AGREEMENT_DOCUMENT = "getAgreementDocument";

        /// <summary>
        /// Debt methods
        /// </summary>
        public const string DEBT_BY_SERVICES_REQUEST = "getDebtsByServices";
        public const string CREATE_PAYMENT_RECEIPT = "createPaymentReceipt";
        public const string AGREEMENT_RETRIEVE = "getDebtsParcelOptions";
        public const string AGREEMENT_CREATE = "setDebtsParcelOption";

        /// <summary>
        /// PAYMENTS METHODS
        /// </summary>
        public const string BILLING = "Billing-Online";

        public const string DETAIL_CREDIT_CARD = "getInfoCardsBySupply";

        /// <summary>
        /// TASK METHODS
        /// </summary>
        public const string GET_AL_TASKS_BACKEND = "IENETQUA";

        /// <summary>
        /// GET_AL_TASKS and GET_AL_TASKS_BACKEND are distinct constants with unrelated values;
        /// neither is derived from the other.
        /// </summary>
        public const string GET_AL_TASKS = "Getaltasks";
        public const string GET_TEMP_URI_TASK_IMAGES = "GetTempUriTaskImages";
        public const string PUT_UPLOAD_IMAGE = "PutUploadImage";
        public const string PUT_PROCESS_IMAGE = "PutProcessImages";
        public const string POST_MULTIPLE_EXECUTE = "PostMultipleExecute";

        /// <summary>
        ///  NEW PAYMENT DATE
        /// </summary>
        public const string NEW_PAYMENT_DATE_CREATE = "CreateFecha";

        /// <summary>
        /// ATS
        /// </summary>
        public const string ATS_CREATE = "CreateATS";

        public const string VALIDATE_ATS = "getValidateATS";

        #endregion Constants

        #region Dictionaries

        /// <summary>
        /// COUNTRIES
        /// </summary>
        public static Dictionary<string, string> COUNTRIES = new Dictionary<string, string>
        {
            { "CH", "Chile" },
            { "CO", "Colombia" },
            { "PE", "Perú" },
            { "ARG", "Argentina" },
            { "BR", "Brasil" }
        };

        /// <summary>
        /// Maps each origin-system code to one backend system name, and every code listed in
        /// ORIGIN_SYSTEM has an entry here. For example, country CO gives COD and EMG in
        /// ORIGIN_SYSTEM, which resolve here to SFDC and CODEPI. Several codes share SFDC, so the
        /// map cannot be reversed to a single code.
        /// </summary>
        public static Dictionary<string, string> SYSTEM_CODES_old = new Dictionary<string, string>
        {
            { "CH", "SFDC" },
            { "COD", "SFDC" },
            { "EMG", "CODEPI" },
            { "EDEL", "SFDC" },
            { "ARG", "ARGSYN" },
            { "AMP", "SFDC" },
            { "COE", "SFDC" },
            { "GELG", "SFDC" }
        };

        /// <summary>
        /// Maps an origin-system code to a list of backend system names, but only COD has an entry.
        /// A lookup of any other code, such as EMG, finds nothing: the indexer throws
        /// KeyNotFoundException and TryGetValue returns false.
        /// </summary>
        public static Dictionary<string, List<string>> SYSTEM_CODES = new Dictionary<string, List<string>>
        {
            { "COD", new List<string> { "SFDC", "CODEPI", "EPICOD", "CODGES", "COLFIC", "COLSAP", "Doxee", "COLSOV", "COLDL", "SMDB" } },
        };

        /// <summary>
        /// Maps each COUNTRIES key to its origin-system codes, and the two dictionaries have
        /// identical key sets. A country can have several codes, as BR has three, so each value is
        /// a list rather than a single string.
        /// </summary>
        public static Dictionary<string, List<string>> ORIGIN_SYSTEM = new Dictionary<string, List<string>>()
        {
            { "CH", new List<string> { "CH" } },
            { "CO", new List<string> { "COD", "EMG" } },
            { "PE", new List<string> { "EDEL" } },
            { "ARG", new List<string> { "ARG" } },
            { "BR", new List<string> { "AMP", "COE", "GELG" } }
        };

        /// <summary>
        /// Maps a payment document type code to a display label. Labels repeat: FA and FAC both
        /// give Factura, and RC, CON and CO all give Comprobante, so a label alone does not
        /// identify its code. The key CO here is a document type, unrelated to the country key CO.
        /// </summary>
        public static Dictionary<string, string> PAYMENT_METHOD_DOCUMENT_TYPES = new Dictionary<string, string>
        {
            { "FA", "Factura" },
            { "AD", "Ajuste Débito" },
            { "AC", "Ajuste Crédito" },
            { "AB", "Comprobante de Pago" },
            { "RC", "Comprobante" },
            { "PC", "Cuota Inicial" },
            { "CON", "Comprobante" },
            { "CO", "Comprobante" },
            { "FAC", "Factura" },
            { "ACC", "Adelanto de Cuotas de Convenio" },
            { "FR", "Factura Resumen" }
        };

        #endregion Dictionaries

        #region Variables
        /// <summary>
        /// REALM PARAMETER
        /// </summary>
        internal static string ERROR_MINIMAL_PARAMS = "Recuerda parametrizar la app - Lenguaje - Sistema de origen - País.";
        /// <summary>
        /// These fields are internal, so only code in this assembly can read them. Unlike the
        /// consts above, they are static fields read at run time rather than copied into callers.
        /// </summary>
        internal static string SEARCH_TYPE = "nro_suministro";
        internal static string DEBTS_OFFICE_CODE = "8888";

        /// <summary>
        /// Returns an empty string when there is no record, when the field is null or empty, or
        /// when the query throws. The result is never null, callers cannot tell these cases apart,
        /// and nothing is cached, so each call queries again.
        /// </summary>
        public static string EvvanixID()
        {
            var result = string.Empty;
            try
            {
                // FirstOrDefault reads only one record even when several AccountInfo records are
                // stored, and yields null when none exist.
                var evvanixID = Common.functions.DataManager.RealmInstance.All<AccountInfo>().FirstOrDefault();
                if (evvanixID != null && !string.IsNullOrEmpty(evvanixID.evvanixId))
                {
                    result = evvanixID.evvanixId;
                }
            }
            catch (Exception)
            {
                // Any exception, including one from reaching the data store, is swallowed here and
                // surfaces only as an empty result.
                result = string.Empty;
            }

            return result;
        }
        #endregion Variables

        #region Mails
        public const string EMAIL_FUNCTION = "email";
        public const string EMAIL_COD_SYSTEM = "MAIL";
        public const string EMAIL_ORIGIN = "servicio@utility.example";

        /// <summary>
        /// These consumption operation names sit in the Mails region, but they are query names, not
        /// mail settings.
        /// </summary>
        public const string GET_DATE_RANGE_CONSUMPTION = "getConsumoRangoFecha";
        public const string GET_MINIMUM_MAXIMUM_CONSUMPTION = "getConsumoMinimoMaximo";
        public const string GET_MEDIDOR_INTELIGENTE = "getMedidorInteligente";
        public const string GET_HOURLY_RANGE_CONSUMPTION = "getConsumoTramosHorarios";

        #endregion

    }
}
