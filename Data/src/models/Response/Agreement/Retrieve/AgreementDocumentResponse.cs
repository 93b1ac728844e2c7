namespace Data.models.Response.Agreement.Retrieve
{
    /// <summary>
    /// Body of the agreement document reply; "OK" and "ERR000" are the success codes.
    /// </summary>
    public class AgreementDocumentResponse
    {
        public string CodigoResultado { get; set; }
    }
}
