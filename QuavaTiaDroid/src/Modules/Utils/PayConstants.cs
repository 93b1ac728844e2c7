/*
 * Shared compile-time constants: short code strings, one integer code and key strings. Because
 * they are const, their values are copied into each calling assembly at build time, so changing
 * one means rebuilding its callers.
 */
namespace QuavaTia.Droid.Modules.Utils
{
    public class PayConstants
    {
        public const string DP = "DP";
        public const string DNI = "DNI";
        public const string CE = "CE";

        public const string CURRENT_DEBT = "DV";
        public const string OLD_DEBT = "DA";

        public const int REQUEST_CODE = 100;
        /// <summary>
        /// Each key string has distinct text, so values stored under different keys do not collide.
        /// </summary>
        public const string EXTRA_SUPPLY_NUMBER = "SUPPLY_NUMBER";
        public const string EXTRA_SUPPLY_ADDRESS = "SUPPLY_ADDRESS";
        public const string EXTRA_SUPPLY_MUNICIPALITY = "SUPPLY_MUNICIPALITY";

        public const string EXTRA_AGREE = "AGREE";
        public const string EXTRA_AMOUNT = "AMOUNT";

        public const string EXTRA_PAYMENT_METHOD_URL = "PAYMENT_METHOD_URL";
        public const string EXTRA_PAYMENT_METHOD = "PAYMENT_METHOD";

        public const string EXTRA_USER_DEBTS = "USER_DEBTS";
        public const string EXTRA_USER_EMAIL = "USER_EMAIL";
        public const string EXTRA_SUPPLY_DETAIL = "SUPPLY_DETAIL";

        public const string EXTRA_USER_PAY_RESULT = "USER_PAY_RESULT";
        public const string EXTRA_USER_TRANSACTION_ID = "USER_TRANSACTION_ID";
    }
}
