/*
 * Wraps a GetHistoricalConsumptionsBodyFaro under Body together with the common Header.
 */
namespace Data.models.Request.Consumption.Retrieve
{
    public class GetHistoricalConsumptionsRequestFaro
    {
        public Header Header { get; set; }
        public GetHistoricalConsumptionsBodyFaro Body { get; set; }
    }
}
