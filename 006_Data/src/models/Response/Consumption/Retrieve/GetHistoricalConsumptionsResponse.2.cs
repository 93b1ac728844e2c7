namespace Data.models.Response.Consumption.Retrieve
{
    /// <summary>
    /// The wrapper pairs the service header with the historical consumption body.
    /// </summary>
    public class GetHistoricalConsumptionsResponse
    {
        public GetHistoricalConsumptionsBody Body { get; set; }
        public Header Header { get; set; }
    }
}
