using System;

namespace BRATAFEN.BL.Common.Classes
{
    /// <summary>
    /// Statistics of one order over a period of its history; missing figures are zero.
    /// </summary>
    public class OrderHistoryStat
    {
        public int ProdPlace_Id { get; set; }
        public long Order_Id { get; set; }
        public string OrderNumber { get; set; }
        public string Notes { get; set; }
        public double? EstimatedAmount { get; set; }
        /// <summary>Goal cycle time in seconds.</summary>
        public double GoalCycleTime { get; set; }
        /// <summary>Planned changeover (rigg) time.</summary>
        public long ChangeOverTime { get; set; }
        /// <summary>Start of the order as the service gives it, not zoned.</summary>
        public DateTime? StartTime { get; set; }
        public string ProductDescription { get; set; }
        public string ProductName { get; set; }
        public double? ProducedAmountOEE { get; set; }
        public double? ScrappedAmountOEE { get; set; }
        public double TotalProducedAmount { get; set; }
        public double AmountGoal { get; set; }
        public double ApprovedAmountGoal { get; set; }
        public double ApprovedAmountOEE { get; set; }
    }
}
