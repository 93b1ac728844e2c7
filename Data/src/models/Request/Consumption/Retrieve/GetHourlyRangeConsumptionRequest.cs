/*
 * The hourly consumption request: the Header plus a GetHourlyRangeConsumptionBody.
 */
namespace Data.models.Request.Consumption.Retrieve
{
    public class GetHourlyRangeConsumptionRequest
    {
        public Header Header { get; set; }
        public GetHourlyRangeConsumptionBody Body { get; set; }
    }
}
