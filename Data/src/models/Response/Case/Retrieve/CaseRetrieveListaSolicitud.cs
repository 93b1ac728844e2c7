namespace Data.models.Response.Case.Retrieve
{
    /// <summary>
    /// One request (case) of the customer, as listed by getRequests.
    /// </summary>
    public class CaseRetrieveListaSolicitud
    {
        public string NumeroProtocolo { get; set; }
        public string NumeroSuministro { get; set; }
        public string FechaApertura { get; set; }
        public string Estado { get; set; }
        public string Detalle { get; set; }
        public string Direccion { get; set; }
        public string Notas { get; set; }
        public string Origen { get; set; }
        public string Referencia { get; set; }
    }
}
