/*
 * Body of GetHistoricalInvoicesRequest. Every field is a plain string, including FechaInicio and
 * FechaFin, so no date format is checked here.
 */
namespace Data.models.Request.Invoice.Retrieve
{
    public class GetHistoricalInvoicesBody
    {
        public string NumeroSuministro { get; set; }
        public string CodigoEmpresa { get; set; }
        public string FechaInicio { get; set; }
        public string FechaFin { get; set; }
    }
}
