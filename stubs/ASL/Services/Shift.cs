// Stand-in for the ASL service SDK: figures of the shifts on a production place.
using System;

namespace ASL.Services.Services.Shift
{
    /// <summary>Figures of one shift on a place in one period of a history query.</summary>
    public class ShiftHistoryStatistics
    {
        public DateTime PeriodStartTime { get; set; }
        public DateTime PeriodEndTime { get; set; }
        public int ProdPlace_Id { get; set; }
        public int Team_Id { get; set; }
        public string TeamName { get; set; }
        public string TeamColor { get; set; }
        public DateTime ShiftStartTime { get; set; }
        public DateTime ShiftEndTime { get; set; }
        public string TimeZone { get; set; }
        public double OEE { get; set; }
        public double TotalProducedAmount { get; set; }
        public double TotalProducedAmountOEE { get; set; }
        public double TotalScrappedAmount { get; set; }
        public double TotalScrappedAmountOEE { get; set; }
    }
}
