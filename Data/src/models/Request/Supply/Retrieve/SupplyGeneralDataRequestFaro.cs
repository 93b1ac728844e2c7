/*
 * Pairs Header with a SupplyGeneralDataBodyFaro that holds the same two keys as SupplyInfoBody:
 * NumeroSuministro and CodigoEmpresa.
 */
namespace Data.models.Request.Supply.Retrieve
{
    public class SupplyGeneralDataRequestFaro
    {
        public Header Header { get; set; }
        public SupplyGeneralDataBodyFaro Body { get; set; }
    }

    public class SupplyGeneralDataBodyFaro
    {
        public string NumeroSuministro { get; set; }
        public string CodigoEmpresa { get; set; }
    }
}
