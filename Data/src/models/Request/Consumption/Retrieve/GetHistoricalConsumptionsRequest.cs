/*
 * An empty class; it declares no Header, no Body and no members at all.
 */
namespace Data.models.Request.Consumption.Retrieve
{
    public class GetHistoricalConsumptionsRequest
    {
    }
}
