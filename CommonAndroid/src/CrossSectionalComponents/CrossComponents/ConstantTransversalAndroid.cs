/*
 * Holds shared string constants: one user-facing label and a list of screen names, one per
 * ACTIVITY_ entry, for code that needs to refer to a screen by a string.
 */
namespace Common_Android.CrossSectionalComponents.CrossComponents
{
    /// <summary>
    /// Has only const members, which are read through the type name, so an instance is never
    /// needed.
    /// </summary>
    public class ConstantTransversalAndroid
    {
        /// <summary>
        /// The only entry here that is a label rather than a screen name.
        /// </summary>
        public const string MessageButtonIngresar = "Utility Portal";

        /// <summary>
        /// Every value below is a const, so the compiler copies the string into each caller. After
        /// changing a value, rebuild every project that uses it, or those projects keep the old
        /// string.
        /// </summary>
        public const string ACTIVITY_ADDSUPPLY = "AddSupplyActivity";
        public const string ACTIVITY_CHANGEPASSWORD = "ChangePasswordActivity";
        public const string ACTIVITY_CHECKIN = "CheckInActivity";
        public const string ACTIVITY_CONSUMPTIONDETAIL = "CheckInActivity";
        public const string ACTIVITY_CONSUMPTIONHISTORY = "ConsumptionHistoryActivity";
        public const string ACTIVITY_CONTACTLIST = "ContactListActivity";
        public const string ACTIVITY_DELETESUPPLY = "DeleteSupplyActivity";
        public const string ACTIVITY_EDITPROFILE = "EditProfileActivity";
        public const string ACTIVITY_EMERGENCYBLACKOUT = "EmergencyBlackoutActivity";
        public const string ACTIVITY_EMERGENCYLIST = "EmergencyListActivity";
        public const string ACTIVITY_EMERGENCYRISKACCIDENT = "RiskAccidentActivity";
        public const string ACTIVITY_ENTERID = "EnterRutActivity";
        public const string ACTIVITY_ERRORCONTAINER = "ErrorContainerActivity";
        public const string ACTIVITY_FORMCONTACT = "FormContactActivity";
        public const string ACTIVITY_GOOGLEDRIVEVIEWER = "GoogleDriveViewerActivity";
        public const string ACTIVITY_HOME = "HomeActivity";
        public const string ACTIVITY_INVOICEHISTORY = "InvoiceHistoryActivity";
        public const string ACTIVITY_LOGIN = "LoginActivity";
        public const string ACTIVITY_MAPS = "MapsActivity";
        public const string ACTIVITY_MAPSDETAIL = "MapsDetailActivity";
        public const string ACTIVITY_METERREADING = "MeterReadingActivity";
        public const string ACTIVITY_PAYMENTGATEWAT = "PaymentGatewayActivity";
        public const string ACTIVITY_PAYMENTHISTORY = "PaymentHistoryActivity";
        public const string ACTIVITY_PAYMENTSELECTION = "PaymentSelectionActivity";
        public const string ACTIVITY_PUBLICSCREEN = "PublicScreenActivity";
        public const string ACTIVITY_RECOVERPASSWORD = "RecoverPasswordActivity";
        public const string ACTIVITY_SUPPLYLIST = "SupplyListActivity";
        public const string ACTIVITY_CONVENIOS = "ConveniosActivity";
        public const string ACTIVITY_USERACTIVATE = "UserActivateActivity";
        public const string ACTIVITY_AGREEMENTLIST = "AgreementListActivity";
        public const string ACTIVITY_PAYMENTLIST = "PaymentListActivity";

    }
}
