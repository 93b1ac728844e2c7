/*
 * Asks for a supply's consumption history between two periods for a company code, as strings.
 */
namespace Data.models.Request.Consumption.Retrieve
{
    public class GetHistoricalConsumptionsBodyFaro
    {
        public string NumeroSuministro { get; set; }
        public string PeriodoInicio { get; set; }
        public string PeriodoFin { get; set; }
        public string CodigoEmpresa { get; set; }
    }
}
