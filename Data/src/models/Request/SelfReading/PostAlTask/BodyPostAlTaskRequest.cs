/*
 * Body of PostAlTaskRequest. AlTaskExecDTO lists PostAlTaskDTOsItemBody entries, each carrying its
 * own taskId and payload.
 */
using System.Collections.Generic;

namespace Data.models.Request.SelfReading.PostAlTask
{
    public class BodyPostAlTaskRequest
    {
        public string Authentication { get; set; }
        public string Country_Code { get; set; }
        public string supplyID { get; set; }
        public List<PostAlTaskDTOsItemBody> AlTaskExecDTO { get; set; }
    }
}
