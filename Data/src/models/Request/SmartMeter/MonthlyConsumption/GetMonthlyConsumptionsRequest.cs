/*
 * Declares no members, so there is nothing for callers to set.
 */
namespace Data.models.Request.SmartMeter.MonthlyConsumption
{
    public class GetMonthlyConsumptionsRequest
    {
    }
}
