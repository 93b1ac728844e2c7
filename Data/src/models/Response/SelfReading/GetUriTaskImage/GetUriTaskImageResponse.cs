/*
 * Models the reply that returns image links for a self-reading task. The Header sits beside a body
 * whose list pairs each temporary CDN URI with a tag and a file name.
 */
using System;
using System.Collections.Generic;

namespace Data.models.Response.SelfReading.GetUriTaskImage
{
    public class GetUriTaskImageBodyDTOsResponse
    {
        public String cdnTempUri { get; set; }
        public String tag { get; set; }
        public String filename { get; set; }
    }

    public class GetUriTaskImageBodyResponse
    {
        public List<GetUriTaskImageBodyDTOsResponse> alcdnimageDTOs { get; set; }
    }

    public class GetUriTaskImageResponse
    {
        public Header Header { get; set; }
        public GetUriTaskImageBodyResponse Body { get; set; }
    }

}
