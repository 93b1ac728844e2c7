/*
 * Has no properties; instances hold nothing to serialize or send.
 */
namespace Data.models.Request.SmartMeter.HourlyConsumption
{
    public class GetHourlyConsumptionRequest
    {
    }
}
