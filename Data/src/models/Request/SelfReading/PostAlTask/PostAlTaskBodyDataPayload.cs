/*
 * Payload of one task execution: a float latitude and longitude, meteringAdditionalInfo and
 * uploadDate strings, and the valueMetering entries.
 */
using System.Collections.Generic;

namespace Data.models.Request.SelfReading.PostAlTask
{
    public class PostAlTaskBodyDataPayload
    {
        public float latitude { get; set; }
        public float longitude { get; set; }
        public string meteringAdditionalInfo { get; set; }
        public string uploadDate { get; set; }
        public List<PostAlTaskDataPayloadDTOsItemBody> valueMetering { get; set; }
    }
}
