// Stand-in for the ASL service SDK: a production place with its operator station.
namespace ASL.Services.Services.ProductionPlace
{
    /// <summary>A place, the station it belongs to (Os...) and its goals as fractions.</summary>
    public class ProdPlace
    {
        public int ProdPlace_Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Notes { get; set; }
        public string Color { get; set; }
        public int? UserId { get; set; }
        public int OsId { get; set; }
        public string OsName { get; set; }
        public string OsDescription { get; set; }
        public string OsNotes { get; set; }
        public string OsColor { get; set; }
        public int? OsUserId { get; set; }
        public double? AvailabilityGoal { get; set; }
        public double? PerformanceGoal { get; set; }
        public double? QualityGoal { get; set; }
        public double? OeeGoal { get; set; }
    }
}
