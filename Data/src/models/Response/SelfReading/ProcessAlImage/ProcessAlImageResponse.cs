/*
 * Models the reply to processing a self-reading image. The body names the task and tag and lists
 * the recognised values, each a key with a numeric value, an accuracy and the identifier of the
 * recognition operation that produced it.
 */
using System;
using System.Collections.Generic;

namespace Data.models.Response.SelfReading.ProcessAlImage
{
    public class ProcessAlImageBodyDTOsResponse
    {
        public String key { get; set; }
        /// <summary>
        /// Value and accuracy are float, so recognised readings keep only single-precision digits.
        /// </summary>
        public float value { get; set; }
        public float accuracy { get; set; }
        public String aiOperationId { get; set; }
    }

    public class ProcessAlImageBodyResponse
    {
        public String taskId { get; set; }
        public String tag { get; set; }
        public List<ProcessAlImageBodyDTOsResponse> aivaluesRecognitionDTOs { get; set; }
    }

    public class ProcessAlImageResponse
    {
        public Header Header { get; set; }
        public ProcessAlImageBodyResponse Body { get; set; }
    }
}
