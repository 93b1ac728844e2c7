/*
 * Body of GetUriTaskImageRequest, naming a supply and a task. tags is a list of
 * UriTaskIDTOsItemBody, each wrapping one tags string.
 */
using System.Collections.Generic;

namespace Data.models.Request.SelfReading.GetUriTaskImage
{
    public class BodyGetUriTaskImageRequest
    {
        public string Authentication { get; set; }
        public string Country_Code { get; set; }
        public string supplyID { get; set; }
        public string taskId { get; set; }
        public List<UriTaskIDTOsItemBody> tags { get; set; }
    }
}
