/*
 * Pairs the common Header with a BodyGetUriTaskImageRequest payload.
 */
namespace Data.models.Request.SelfReading.GetUriTaskImage
{
    public class GetUriTaskImageRequest
    {
        public Header Header { get; set; }
        public BodyGetUriTaskImageRequest Body { get; set; }
    }
}
