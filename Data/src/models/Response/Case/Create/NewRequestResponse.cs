namespace Data.models.Response.Case.Create
{
    /// <summary>
    /// Reply of the newRequest operation: the number of the case that was opened.
    /// </summary>
    public class NewRequestResponse
    {
        public Header Header { get; set; }
        public NewRequestBody Body { get; set; }
    }

    public class NewRequestBody
    {
        public string CodigoResultado { get; set; }
        public string DescripcionResultado { get; set; }
        public string NumeroCaso { get; set; }
    }
}
