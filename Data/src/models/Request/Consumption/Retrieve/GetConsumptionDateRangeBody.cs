/*
 * Asks for a supply's consumption over a date range at a given periodicidad, with every value as a
 * string.
 */
namespace Data.models.Request.Consumption.Retrieve
{
    public class GetConsumptionDateRangeBody
    {
        public string nro_suministro { get; set; }
        public string periodicidad { get; set; }
        public string fecha_inicial { get; set; }
        public string fecha_final { get; set; }
    }
}
