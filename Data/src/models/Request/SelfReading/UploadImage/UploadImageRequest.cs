/*
 * Pairs Header with a BodyUploadImageRequest carrying the Base64 file and its filename.
 */
namespace Data.models.Request.SelfReading.UploadImage
{
    public class UploadImageRequest
    {
        public Header Header { get; set; }
        public BodyUploadImageRequest Body { get; set; }
    }
}
