/*
 * Maps operator task subtask DTOs to OT_Subtask objects, copying name, order and result, and
 * derives the tolerance flags from whether either tolerance bound is set.
 */
using ASL.Services.Services.OperatorTask.SubTask;
using BRATAFEN.BL.Common.Classes;
using System.Collections.Generic;
using System.Linq;

namespace ASLClient.Mapper
{
    public static class OT_SubtaskMapper
    {
        public static OT_Subtask Map(SubTaskDto subtask)
        {

            if (subtask == null) return null;

            // A subtask counts as tolerance-limited when either bound is non-null; with no bounds,
            // IsWithinTolerance is forced to false whatever WithinTolerance holds.
            return new OT_Subtask()
            {
                Name = subtask.Name,
                SortOrderNo = subtask.SequenceNumber,
                ResultName = subtask.ResultName,
                ResultType = subtask.ResultType,
                result = subtask.Result,
                IsLimitedByTolerance = subtask.ToleranceMin != null || subtask.ToleranceMax != null,
                IsWithinTolerance = (subtask.ToleranceMin != null || subtask.ToleranceMax != null) ? subtask.WithinTolerance : false
            };
        }
        public static List<OT_Subtask> Map(IEnumerable<SubTaskDto> subtask)
        {
            // A null sequence gives an empty list, and null elements become null entries in it.
            return subtask?.Select(Map).ToList() ?? new List<OT_Subtask>();
        }

    }
}
