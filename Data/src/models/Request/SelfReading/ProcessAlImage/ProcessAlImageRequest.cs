/*
 * Pairs the common Header with a BodyProcessAlImageRequest payload.
 */
namespace Data.models.Request.SelfReading.ProcessAlImage
{
    public class ProcessAlImageRequest
    {
        public Header Header { get; set; }
        public BodyProcessAlImageRequest Body { get; set; }
    }
}
