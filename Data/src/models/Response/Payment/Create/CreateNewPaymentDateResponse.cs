using Newtonsoft.Json;

namespace Data.models.Response.Payment.Create
{
    #region Response object classes

    /// <summary>
    /// Body structure of "Create new payment date" service response
    /// </summary>
    public struct CreateNewPaymentDateBody
    {

        /// <summary>
        /// Result code of the operation
        /// </summary>
        public string CodigoResultado
        {
            get; set;
        }

        /// <summary>
        /// Due date
        /// </summary>
        public string FechaVencimiento
        {
            // Dates stay strings, so no format is checked during deserialization.
            get; set;
        }

        /// <summary>
        /// Proposed payment date
        /// </summary>
        public string FechaPropuestaPago
        {
            get; set;
        }

        /// <summary>
        /// Result description of the operation
        /// </summary>
        public string DescripcionResultado
        {
            get; set;
        }

        /// <summary>
        /// Existing ATS date
        /// </summary>
        [JsonProperty("FechaExistenteATS")]
        public string FechaExistente
        {
            // Filled from the JSON key FechaExistenteATS. The C# name can change freely, but the
            // attribute string cannot.
            get; set;
        }

    }

    /// <summary>
    /// "Create new payment date" service response structure
    /// </summary>
    public struct CreateNewPaymentDateResponse
    {

        /// <summary>
        /// JSON Header
        /// </summary>
        public Header Header
        {
            get; set;
        }

        /// <summary>
        /// JSON Body
        /// </summary>
        public CreateNewPaymentDateBody Body
        {
            // The body is a struct and is never null. Its fields stay null when the JSON omits it.
            get; set;
        }
    }
    #endregion
}
