using System;
using System.Collections.Generic;

namespace BRATAFEN.BL.Common.Classes
{
    /// <summary>
    /// One run of an operator task on a production place, with its steps.
    /// </summary>
    public class OT_Task
    {
        public int prodplaceId { get; set; }
        public string ProdplaceName { get; set; }
        public int TaskId { get; set; }
        public long TaskHistoryId { get; set; }
        public string TaskName { get; set; }
        /// <summary>The schedule type as a translation key ("c_" + service value).</summary>
        public string ScheduleTypeName { get; set; }
        /// <summary>The raw status of the service.</summary>
        public string status { get; set; }
        /// <summary>The status as a translation key ("c_" + service value).</summary>
        public string Status { get; set; }
        public DateTime? EstimatedTime { get; set; }
        public DateTime? EndTime { get; set; }
        public string OrderNo { get; set; }
        public string ProductNo { get; set; }
        public List<OT_Subtask> SubTasks { get; set; }
    }
}
