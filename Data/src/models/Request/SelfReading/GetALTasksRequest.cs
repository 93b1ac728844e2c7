/*
 * Pairs the common Header with a BodyGetALTaskRequest payload.
 */
namespace Data.models.Request.SelfReading
{
    public class GetALTasksRequest
    {
        public Header Header { get; set; }
        public BodyGetALTaskRequest Body { get; set; }
    }
}
