using System.Collections.Generic;

namespace BRATAFEN.BL.Common.Classes
{
    /// <summary>
    /// A downtime filter for coded downtimes, which can also select by downtime type: one type,
    /// one excluded type, and a list of types to include (IsInclude) or exclude.
    /// </summary>
    public class DTOCodedFilter : DTOFilter
    {
        public int? DTTypeId { get; set; }
        public int? ExcludeDTTypeId { get; set; }
        public List<int> FilteredDttypeIds { get; set; }
        public bool IsInclude { get; set; }
    }
}
