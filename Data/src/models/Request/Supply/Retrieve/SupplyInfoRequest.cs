namespace Data.models.Request.Supply.Retrieve
{
    public class SupplyInfoRequest
    {
        public Header Header { get; set; }
        public SupplyInfoBody Body { get; set; }
    }

    /// <summary>
    /// Filled by SupplyBusinessFacade from JSON text with these keys.
    /// </summary>
    public class SupplyInfoBody
    {
        public string NumeroSuministro { get; set; }
        public string CodigoEmpresa { get; set; }
    }
}
