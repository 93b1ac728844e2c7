/*
 * This envelope holds the shared Header and the minimum-maximum body.
 */
namespace Data.models.Response.Consumption.Retrieve
{
    public class GetMinimumMaximumConsumptionResponse
    {
        public Header Header { get; set; }
        public GetMinimumMaximumConsumptionBody Body { get; set; }
    }
}
