// Stand-in for the ASL service SDK: factory structure DTOs (the site > department > station > place tree
// and which divisions have articles, orders, teams or tasks).
using System.Collections.Generic;

namespace ASL.Services.Services.FactoryStructure
{
    /// <summary>What a factory division (place, station, department or site) has records of.</summary>
    public class FactoryDivisionConnections
    {
        public int FactoryDivisionId { get; set; }
        public bool HasArticles { get; set; }
        public bool HasOrders { get; set; }
        public bool HasTeams { get; set; }
        public bool HasTasks { get; set; }
    }
}

namespace ASL.Services.Services.FactoryStructure.Nodes
{
    /// <summary>A node of the factory tree; the nodes of each level hold their children.</summary>
    public class FactoryNode
    {
        public int Id { get; set; }
        public string Type { get; set; }
        public string Name { get; set; }
        public int? SortOrderNo { get; set; }
        public string TimeZone { get; set; }
        public string TimeZoneId { get; set; }
        public int UtcOffsetSeconds { get; set; }
    }

    /// <summary>A site with its departments.</summary>
    public class SiteNode : FactoryNode
    {
        public List<DepartmentNode> Children { get; set; }
    }

    /// <summary>A department with its operator stations.</summary>
    public class DepartmentNode : FactoryNode
    {
        public List<OperatorStationNode> Children { get; set; }
    }

    /// <summary>An operator station with its production places.</summary>
    public class OperatorStationNode : FactoryNode
    {
        public List<ProdPlaceNode> Children { get; set; }
    }

    /// <summary>A production place, the leaf of the factory tree.</summary>
    public class ProdPlaceNode : FactoryNode
    {
    }
}
