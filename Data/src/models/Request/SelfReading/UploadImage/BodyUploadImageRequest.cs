namespace Data.models.Request.SelfReading.UploadImage
{
    public class BodyUploadImageRequest
    {
        public string cdnTempUri { get; set; }
        public string filename { get; set; }
        /// <summary>
        /// The picture as Base64 text.
        /// </summary>
        public string file { get; set; }
    }
}
