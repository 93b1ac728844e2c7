/*
 * Pairs the common Header with a BodyPostAlTaskRequest payload.
 */
namespace Data.models.Request.SelfReading.PostAlTask
{
    public class PostAlTaskRequest
    {
        public Header Header { get; set; }
        public BodyPostAlTaskRequest Body { get; set; }
    }
}
