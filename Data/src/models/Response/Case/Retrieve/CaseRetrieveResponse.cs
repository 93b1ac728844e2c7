using System.Collections.Generic;

namespace Data.models.Response.Case.Retrieve
{
    public class CaseRetrieveResponseBody
    {
        public string CodigoResultado { get; set; }
        public string DescripcionResultado { get; set; }
        /// <summary>
        /// The requests (cases) found; null when the JSON has no ListaSolicitud key.
        /// </summary>
        public List<CaseRetrieveListaSolicitud> ListaSolicitud { get; set; }
    }

    /// <summary>
    /// Reply of the getRequests operation of CaseServiceDelegate.GetRequest.
    /// </summary>
    public class CaseRetrieveResponse
    {
        public Header Header { get; set; }
        public CaseRetrieveResponseBody Body { get; set; }
    }
}
