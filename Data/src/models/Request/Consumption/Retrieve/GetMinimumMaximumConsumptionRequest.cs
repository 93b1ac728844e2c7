/*
 * An envelope made of the common Header and a GetMinimumMaximumConsumptionBody as the Body.
 */
namespace Data.models.Request.Consumption.Retrieve
{
    public class GetMinimumMaximumConsumptionRequest
    {
        public Header Header { get; set; }
        public GetMinimumMaximumConsumptionBody Body { get; set; }
    }
}
