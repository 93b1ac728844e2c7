using System.Collections.Generic;

namespace Common.functions
{
    /// <summary>
    /// Texts of the Colombian app's message dialogs and the business codes of the debts billed on
    /// a supply.
    /// </summary>
    public static class CommonsConstantsCO
    {
        #region Dialog messages

        public const string MESSAGE_DIALOG_SYSTEMERROR = "En este momento no podemos atender tu solicitud. Por favor inténtalo más tarde.";

        public const string MESSAGE_DIALOG_WITHOUTCONNECTION = "No tienes conexión a internet. Revisa tu conexión e inténtalo de nuevo.";

        public const string MESSAGE_DIALOG_INVALIDDATA = "Los datos ingresados no son correctos. Revísalos e inténtalo de nuevo.";

        public const string MESSAGE_DIALOG_EXISTING_FIELDS = "El correo o el celular que ingresaste ya está registrado en otra cuenta.";

        public const string MESSAGE_DIALOG_INVALID_OTP = "El código de verificación no es correcto. Revísalo e inténtalo de nuevo.";

        public const string MESSAGE_DIALOG_EXPIRED_OTP = "El código de verificación ya expiró. Solicita un código nuevo.";

        public const string MESSAGE_DIALOG_OTP_SERVER_FAIL = "No pudimos enviarte el código de verificación. Por favor inténtalo más tarde.";

        public const string MESSAGE_DIALOG_DELETE_PROFILE_ERROR = "No pudimos eliminar tu perfil. Por favor inténtalo más tarde.";

        public const string MESSAGE_DIALOG_IDCARD_CONFLICT = "El documento que ingresaste ya está asociado a otra cuenta.";

        public const string MESSAGE_DIALOG_IDCARD_ALREADY_EXISTS = "Tu cuenta ya tiene un documento registrado.";

        public const string MESSAGE_DIALOG_SALESFORCE_ERROR = "No pudimos sincronizar tus datos de cliente. Algunas opciones pueden no estar disponibles por ahora.";

        #endregion

        /// <summary>
        /// Length of an empty field; an empty e-mail shows no error.
        /// </summary>
        public const int NO_ERROR_GENERAL = 0;

        /// <summary>
        /// Business codes of the debts of a supply, in the order the open-invoice list shows them.
        /// Codes 0, 2 and 3 are billed together; 4 and 5 belong to the holder.
        /// </summary>
        public static readonly string[] BUSSINESCODE = { "ENE", "ASE", "OTH", "SFP", "SFE", "ECO" };

        /// <summary>
        /// Description shown for each business code.
        /// </summary>
        public static readonly Dictionary<string, string> BUSSINESCODE_TYPES = new Dictionary<string, string>
        {
            { "ENE", "Energía" },
            { "ASE", "Aseo" },
            { "OTH", "Otros cobros" },
            { "SFP", "Financiación de energía" },
            { "SFE", "Productos financieros" },
            { "ECO", "Seguros y asistencias" },
        };
    }
}
