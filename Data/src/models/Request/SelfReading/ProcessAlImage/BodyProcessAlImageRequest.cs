/*
 * Body of ProcessAlImageRequest. It names one supply, one task and a single tag, unlike the tags
 * list in BodyGetUriTaskImageRequest.
 */
namespace Data.models.Request.SelfReading.ProcessAlImage
{
    public class BodyProcessAlImageRequest
    {
        public string Authentication { get; set; }
        public string Country_Code { get; set; }
        public string supplyID { get; set; }
        public string taskId { get; set; }
        public string tag { get; set; }
    }
}
