namespace Data.models.Response.Case.Create
{
    /// <summary>
    /// Reply of the newRequestEmergencies operation (a power failure report).
    /// </summary>
    public class NewRequestEmergenciesResponse
    {
        public Header Header { get; set; }
        public NewRequestEmergenciesBody Body { get; set; }
    }

    public class NewRequestEmergenciesBody
    {
        public string CodigoResultado { get; set; }
        public string DescripcionResultado { get; set; }
        public string NumeroCaso { get; set; }
    }
}
