/*
 * Models the reply to an image upload: the shared Header plus a body with an error code and an
 * internal description.
 */
using System;

namespace Data.models.Response.SelfReading.UploadImage
{
    public class UploadimageBodyResponse
    {
        public String errorCode { get; set; }
        public String internalDescription { get; set; }
    }

    public class UploadimageResponse
    {
        public Header Header { get; set; }
        public UploadimageBodyResponse Body { get; set; }
    }
}
