/*
 * Pairs Header with a SupplyDetailBody naming a supply and a company, plus evvanixID, which
 * SupplyGeneralDataBodyFaro lacks.
 */
namespace Data.models.Request.Supply.Retrieve
{
    public class SupplyDetailRequest
    {
        public Header Header { get; set; }
        public SupplyDetailBody Body { get; set; }
    }

    public class SupplyDetailBody
    {
        public string NumeroSuministro { get; set; }
        public string CodigoEmpresa { get; set; }
        public string evvanixID { get; set; }
    }
}
