/*
 * Asks for a supply's parcel options, given the company, channel and campaign codes as strings.
 */
namespace Data.models.Request.Debt.Retrieve
{
    public class GetDebtsParcelOptionsBodyCOLFaro
    {
        public string NumeroSuministro { get; set; }
        public string CodigoEmpresa { get; set; }
        public string CodigoCanal { get; set; }
        public string CodigoCampana { get; set; }
    }
}
