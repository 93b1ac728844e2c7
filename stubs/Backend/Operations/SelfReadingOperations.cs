// Stand-in for the company's backend API: the meter self-reading service (what
// SelfReadingServiceDelegate calls under /selfreading): the open reading tasks of a supply, an
// upload slot per dial photo, the upload, the image step that reads the dial, and the posted
// reading. The image step stands in for the recognition service: for a dial whose photo was
// uploaded it reads the value that the store's task holds for that dial (DialValue), with the
// task's DialAccuracy.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace Backend
{
    public partial class Store
    {
        /// <summary>The self-reading tasks, open until their reading is posted.</summary>
        public List<ReadingTask> ReadingTasks { get; set; } = new List<ReadingTask>();

        /// <summary>The task of the supply that is open today (in its dates and not yet read).</summary>
        public ReadingTask OpenReadingTask(string supplyId, string taskId)
        {
            string today = DateTime.Today.ToString("yyyy-MM-dd");
            return ReadingTasks.FirstOrDefault(t => t.supplyId == supplyId && (taskId == null || t.taskId == taskId)
                && t.Execution == null && string.CompareOrdinal(t.dateFrom, today) <= 0 && string.CompareOrdinal(today, t.dateTo) <= 0);
        }
    }

    /// <summary>A reading task under the names GetALTasksResponse reads, plus what the service keeps.</summary>
    public class ReadingTask
    {
        public string taskId { get; set; }
        public string dateFrom { get; set; }
        public string dateTo { get; set; }
        public string taskType { get; set; }
        public string supplyId { get; set; }
        public string supplyType { get; set; }
        public string meterBrand { get; set; }
        public string meterModel { get; set; }
        public string meterSerialNumber { get; set; }
        public string meterType { get; set; }
        public string billingCycle { get; set; }
        public List<ReadingItem> readingInfoItems { get; set; } = new List<ReadingItem>();
        /// <summary>The photo slots handed out, with the photo once uploaded.</summary>
        public List<ReadingImage> Images { get; set; } = new List<ReadingImage>();
        /// <summary>The reading posted for the task (the AlTaskExecDTO entry as sent); null while open.</summary>
        public JsonObject Execution { get; set; }
    }

    /// <summary>One dial of a task: its range and history, and what its photo shows.</summary>
    public class ReadingItem
    {
        public string readingType { get; set; }
        public string readingDes { get; set; }
        public float minValue { get; set; }
        public float maxValue { get; set; }
        public float lastValue { get; set; }
        public string lastDate { get; set; }
        public float consAvg { get; set; }
        /// <summary>The value the dial shows, which the image step reads off an uploaded photo.</summary>
        public float DialValue { get; set; }
        public float DialAccuracy { get; set; }
    }

    public class ReadingImage
    {
        public string tag { get; set; }
        public string filename { get; set; }
        public string cdnTempUri { get; set; }
        /// <summary>The uploaded photo (base64 PNG); null until the upload.</summary>
        public string File { get; set; }
        public string aiOperationId { get; set; }
    }
}

namespace Backend.Operations
{
    static class SelfReadingOperations
    {
        /// <summary>The supply's tasks open today (none when its reading is not due).</summary>
        [Esb("/selfreading/task", "Getaltasks")]
        static JsonObject GetAlTasks(EsbCall call)
        {
            var task = call.Store.OpenReadingTask(call.Str("supplyID"), null);
            var tasks = task == null ? new object[0] : new object[]
            {
                new
                {
                    task.taskId, task.dateFrom, task.dateTo, task.taskType, task.supplyId, task.supplyType,
                    task.meterBrand, task.meterModel, task.meterSerialNumber, task.meterType, task.billingCycle,
                    readingInfoItems = task.readingInfoItems.Select(i => new { i.readingType, i.readingDes, i.minValue, i.maxValue, i.lastValue, i.lastDate, i.consAvg }).ToArray()
                }
            };

            return Esb.Body("0", "OK", new { taskDTOs = tasks });
        }

        /// <summary>An upload slot for the photo of each dial (tag) asked for.</summary>
        [Esb("/selfreading/image", "GetTempUriTaskImages")]
        static JsonObject GetTempUriTaskImages(EsbCall call)
        {
            var task = call.Store.OpenReadingTask(call.Str("supplyID"), call.Str("taskId"));
            if (task == null)
            {
                return Esb.Body("1", "Tarea no encontrada", new { alcdnimageDTOs = new object[0] });
            }

            var slots = new List<ReadingImage>();
            foreach (var tag in (call.Body["tags"] as JsonArray ?? new JsonArray()).Select(t => t?["tags"]?.ToString()))
            {
                if (task.readingInfoItems.Any(i => i.readingType == tag))
                {
                    string filename = task.taskId + "_" + tag + "_" + (task.Images.Count + 1) + ".png";
                    var slot = new ReadingImage { tag = tag, filename = filename, cdnTempUri = "/selfreading/cdn/" + filename };
                    task.Images.Add(slot);
                    slots.Add(slot);
                }
            }

            return Esb.Body("0", "OK", new { alcdnimageDTOs = slots.Select(s => new { s.cdnTempUri, s.tag, s.filename }).ToArray() });
        }

        /// <summary>Keeps the photo in the slot that the file name and link name.</summary>
        [Esb("/selfreading/upload", "PutUploadImage")]
        static JsonObject PutUploadImage(EsbCall call)
        {
            var slot = call.Store.ReadingTasks.SelectMany(t => t.Images)
                .FirstOrDefault(i => i.filename == call.Str("filename") && i.cdnTempUri == call.Str("cdnTempUri"));
            if (slot == null || string.IsNullOrEmpty(call.Str("file")))
            {
                return Esb.Body("1", "Imagen no recibida", new { errorCode = "1", internalDescription = "No upload slot or empty file" });
            }

            slot.File = call.Str("file");
            return Esb.Body("0", "OK", new { errorCode = "0", internalDescription = "Uploaded " + slot.filename });
        }

        /// <summary>Reads the dial off the last photo uploaded for the tag; nothing when none was uploaded.</summary>
        [Esb("/selfreading/process", "PutProcessImages")]
        static JsonObject PutProcessImages(EsbCall call)
        {
            string tag = call.Str("tag");
            var task = call.Store.OpenReadingTask(call.Str("supplyID"), call.Str("taskId"));
            var photo = task?.Images.LastOrDefault(i => i.tag == tag && i.File != null);
            var item = task?.readingInfoItems.FirstOrDefault(i => i.readingType == tag);
            var values = new List<object>();
            if (photo != null && item != null)
            {
                photo.aiOperationId = "AI-" + task.taskId + "-" + task.Images.IndexOf(photo);
                values.Add(new { key = tag, value = item.DialValue, accuracy = item.DialAccuracy, photo.aiOperationId });
            }

            return Esb.Body("0", "OK", new { taskId = call.Str("taskId"), tag, aivaluesRecognitionDTOs = values.ToArray() });
        }

        /// <summary>Records the reading of each task entry sent; the task then closes.</summary>
        [Esb("/selfreading/create", "PostMultipleExecute")]
        static JsonObject PostMultipleExecute(EsbCall call)
        {
            var executions = call.Body["AlTaskExecDTO"] as JsonArray ?? new JsonArray();
            var tasks = executions.Select(e => call.Store.OpenReadingTask(call.Str("supplyID"), e?["taskId"]?.ToString())).ToList();
            if (executions.Count == 0 || tasks.Contains(null))
            {
                return Esb.Body("1", "Tarea no encontrada");
            }

            for (int i = 0; i < tasks.Count; i++)
            {
                tasks[i].Execution = executions[i].DeepClone().AsObject();
            }

            return Esb.Body("0", "OK");
        }
    }
}
