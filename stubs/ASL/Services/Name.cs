// Stand-in for the ASL service SDK: names of the entities a report selects, and their client.
using System.Collections.Generic;
using ASL.Services.Services.Name;

namespace ASL.Services.Services.Name
{
    /// <summary>Name of one entity; EntityType is the number of its kind (place, station, team, ...).</summary>
    public class NameDTO
    {
        public int EntityType { get; set; }
        public int Id { get; set; }
        public string Name { get; set; }
        public string LocalizedName { get; set; }
        public string Description { get; set; }
        public int? SortOrderNo { get; set; }
        public string Color { get; set; }
    }
}

namespace ASL.Client
{
    public class NameClient : ASLClientBase<List<NameDTO>>
    {
        public NameClient(string baseUrl, DataFilter filter, int maxAge) : base(baseUrl, maxAge)
        {
            Arg(filter);
        }
    }
}
