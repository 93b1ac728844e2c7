/*
 * This envelope pairs the Faro history body with the shared Header type.
 */
namespace Data.models.Response.Consumption.Retrieve
{
    public class GetHistoricalConsumptionsResponseFaro
    {
        public GetHistoricalConsumptionsBodyFaro Body { get; set; }
        public Header Header { get; set; }
    }
}
