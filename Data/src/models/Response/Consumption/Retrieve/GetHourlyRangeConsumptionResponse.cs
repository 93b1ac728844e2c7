/*
 * This envelope holds the shared Header and the hourly-range body.
 */
namespace Data.models.Response.Consumption.Retrieve
{
    public class GetHourlyRangeConsumptionResponse
    {
        public Header Header { get; set; }
        public GetHourlyRangeConsumptionBody Body { get; set; }
    }
}
