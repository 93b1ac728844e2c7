/*
 * Declares no members, so an instance carries no data.
 */
namespace Data.models.Request.SmartMeter.GoalConsumption
{
    public class GetGoalConsumptionsRequest
    {
    }
}
