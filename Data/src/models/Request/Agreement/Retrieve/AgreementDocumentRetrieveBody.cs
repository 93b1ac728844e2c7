/*
 * Asks for a document of a given type for a supply's agreement number.
 */
namespace Data.models.Request.Agreement.Retrieve
{
    public class AgreementDocumentRetrieveBody
    {
        public string NumeroSuministro { get; set; }
        public string NumeroConvenio { get; set; }
        public string TipoDocumento { get; set; }
    }
}
