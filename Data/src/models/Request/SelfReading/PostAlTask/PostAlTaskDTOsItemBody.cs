/*
 * One task execution in BodyPostAlTaskRequest.AlTaskExecDTO. flagUserConsent is a string, and the
 * readings sit in taskExecutionUserDataPayload.
 */
namespace Data.models.Request.SelfReading.PostAlTask
{
    public class PostAlTaskDTOsItemBody
    {
        public string taskId { get; set; }
        public string alChannel { get; set; }
        public string userName { get; set; }
        public string flagUserConsent { get; set; }
        public PostAlTaskBodyDataPayload taskExecutionUserDataPayload { get; set; }
    }
}
