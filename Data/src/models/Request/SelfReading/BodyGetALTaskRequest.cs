/*
 * Body of GetALTasksRequest. billingCycleOnly is a string, not a bool, like every other field
 * here.
 */
namespace Data.models.Request.SelfReading
{
    public class BodyGetALTaskRequest
    {
        public string Authentication { get; set; }
        public string Country_Code { get; set; }
        public string supplyID { get; set; }
        public string billingCycleOnly { get; set; }
    }
}
