using System.Collections.Generic;

namespace BRATAFEN.BL.Common.Classes
{
    /// <summary>
    /// A department of the factory structure; its children are operator stations.
    /// </summary>
    public class DepartmentNode
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Type { get; set; }
        public int? SortOrderNo { get; set; }
        public string TimeZone { get; set; }
        public string TimeZoneId { get; set; }
        public int UtcOffsetSeconds { get; set; }
        public List<OperatorStationNode> Children { get; set; }
    }
}
