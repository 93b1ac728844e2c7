/*
 * One reading under a tag. value, aiValue and aiAccuracy are floats, so an unset one stays 0
 * rather than null.
 */
namespace Data.models.Request.SelfReading.PostAlTask
{
    public class PostAlTaskDataPayloadDTOsItemBody
    {
        public float value { get; set; }
        public float aiValue { get; set; }
        public float aiAccuracy { get; set; }
        public string aiOperationId { get; set; }
        public string readingMode { get; set; }
        public string tag { get; set; }
    }
}
