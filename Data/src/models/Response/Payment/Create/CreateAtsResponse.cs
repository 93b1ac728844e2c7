namespace Data.models.Response.Payment.Create
{
    #region Response object classes

    /// <summary>
    /// Body structure of "Create ATS" service response
    /// </summary>
    public struct CreateAtsBody
    {

        /// <summary>
        /// Result description of the operation
        /// </summary>
        public string DescripcionResultado
        {
            get; set;
        }

        /// <summary>
        /// Result code of the operation
        /// </summary>
        public string CodigoResultado
        {
            get; set;
        }
    }

    /// <summary>
    /// "Create ATS" service response structure
    /// </summary>
    public struct CreateAtsResponse
    {

        /// <summary>
        /// JSON Header
        /// </summary>
        public Header Header
        {
            // Both types are structs, so Body is never null. A missing Body key leaves its strings
            // null.
            get; set;
        }

        /// <summary>
        /// JSON Body
        /// </summary>
        public CreateAtsBody Body
        {
            // The value is copied on read, so set members on a local copy and assign it back.
            get; set;
        }
    }
    #endregion
}
