/*
 * Holds filter criteria as plain strings: ids of production places, operator stations, departments
 * and sites, plus a period and tasks; it has only auto-properties and no building methods.
 */
namespace ASLClient.Entities
{

    public class DataFilterBuilder
    {
        public string ProdPlaceIds { get; set; }
        public string OperatorStationIds { get; set; }
        public string DepartmentIds { get; set; }
        public string SiteIds { get; set; }
        public string Period { get; set; }
        public string Tasks { get; set; }
        }
}
