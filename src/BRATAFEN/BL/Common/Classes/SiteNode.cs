using System.Collections.Generic;

namespace BRATAFEN.BL.Common.Classes
{
    /// <summary>
    /// A site, the top of the factory tree site, department, operator station, production place.
    /// </summary>
    public class SiteNode
    {
        public int Id { get; set; }
        public string Type { get; set; }
        public string Name { get; set; }
        public int? SortOrderNo { get; set; }
        public string TimeZone { get; set; }
        public string TimeZoneId { get; set; }
        public int UtcOffsetSeconds { get; set; }
        public List<DepartmentNode> Children { get; set; }
    }
}
