/*
 * Pairs the Header with a GetConsumptionDateRangeBody to form the request.
 */
namespace Data.models.Request.Consumption.Retrieve
{
    public class GetConsumptionDateRangeRequest
    {
        public Header Header { get; set; }
        public GetConsumptionDateRangeBody Body { get; set; }
    }
}
