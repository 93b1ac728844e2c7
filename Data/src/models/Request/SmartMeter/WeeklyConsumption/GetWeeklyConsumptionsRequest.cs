/*
 * An empty class with no properties and no data.
 */
namespace Data.models.Request.SmartMeter.WeeklyConsumption
{
    public class GetWeeklyConsumptionsRequest
    {
    }
}
