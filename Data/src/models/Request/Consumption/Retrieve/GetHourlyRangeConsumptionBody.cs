/*
 * Holds a supply number and a start and end date, all strings, in snake_case names.
 */
namespace Data.models.Request.Consumption.Retrieve
{
    public class GetHourlyRangeConsumptionBody
    {
        public string nro_suministro { get; set; }
        public string fecha_inicial { get; set; }
        public string fecha_final { get; set; }
    }
}
