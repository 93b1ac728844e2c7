namespace Data.models.Request.Case.Retrieve
{
    /// <summary>
    /// Filled by CaseBusinessFacade through a JSON round trip of an anonymous object, so these
    /// names are the ones that facade writes.
    /// </summary>
    public class CaseRetrieveBody
    {
        public string evvanixID { get; set; }
        public string NumeroSuministro { get; set; }
        public string CodigoMunicipio { get; set; }
        public string Username { get; set; }
        public string NumeroProtocolo { get; set; }
        public string CodigoEmpresa { get; set; }
        public string Token { get; set; }
    }
}
