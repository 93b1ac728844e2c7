/*
 * Wraps a single tags string as one entry of BodyGetUriTaskImageRequest.tags.
 */
namespace Data.models.Request.SelfReading.GetUriTaskImage
{
    public class UriTaskIDTOsItemBody
    {
        public string tags { get; set; }
    }
}
