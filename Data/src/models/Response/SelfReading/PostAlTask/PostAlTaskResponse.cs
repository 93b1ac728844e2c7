/*
 * Models the reply to posting a self-reading task: a Header plus a body that declares no members.
 */
namespace Data.models.Response.SelfReading.PostAlTask
{
    public class PostAlTaskBodyResponse
    {
    }

    public class PostAlTaskResponse
    {
        public Header Header { get; set; }
        public PostAlTaskBodyResponse Body { get; set; }
    }
}
