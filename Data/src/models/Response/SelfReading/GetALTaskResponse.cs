/*
 * Models the reply that lists self-reading tasks. The Header sits beside a body holding a list of
 * task entries. Each task gives a time window, the supply and meter it concerns, and its own list
 * of reading items. Each reading item gives a type and description with numeric minimum, maximum,
 * last and average values, so the bounds for a reading arrive with its task.
 */
using System;
using System.Collections.Generic;

namespace Data.models.Response.SelfReading
{
    public class GetALTasksBodyResponse
    {
        public List<GetALTasksBodyTaskDTOsResponse> taskDTOs { get; set; }
    }

    public class GetALTasksBodyTaskDTOsResponse
    {
        public String taskId { get; set; }
        /// <summary>
        /// The dateFrom and dateTo window is kept as strings, so comparing dates requires parsing
        /// them first.
        /// </summary>
        public String dateFrom { get; set; }
        public String dateTo { get; set; }
        public String taskType { get; set; }
        public String supplyId { get; set; }
        public String supplyType { get; set; }
        public String pomId { get; set; }
        public String pomType { get; set; }
        public String meterBrand { get; set; }
        public String meterModel { get; set; }
        public String meterSerialNumber { get; set; }
        public String meterBarcode { get; set; }
        public String meterType { get; set; }
        public String systemNotes { get; set; }
        public String billingCycle { get; set; }
        /// <summary>
        /// Each task carries its own list of reading items, one entry per reading type.
        /// </summary>
        public List<TaskDTOsItemResponse> readingInfoItems { get; set; }
    }

    public class GetALTasksResponse
    {
        public Header Header { get; set; }
        public GetALTasksBodyResponse Body { get; set; }
    
    }

    public class TaskDTOsItemResponse
    {
        public String readingType { get; set; }
        public String readingDes { get; set; }
        /// <summary>
        /// The numeric values are float, so JSON numbers lose precision to single-precision
        /// rounding; a value such as 0.1 is stored only approximately.
        /// </summary>
        public float minValue { get; set; }
        public float maxValue { get; set; }
        public float lastValue { get; set; }
        public String lastDate { get; set; }
        public float consAvg { get; set; }
    }
}
