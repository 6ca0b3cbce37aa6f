/*
 * Carries one OEE result as plain properties. Ratios and amounts are nullable doubles, while
 * durations are non-nullable TimeSpans that read TimeSpan.Zero when unset. Nothing is derived
 * here: each capped figure sits beside its uncapped one and each goal beside its figure, and all
 * are set independently.
 */
using System;

namespace BRATAFEN.BL.Common.Classes
{
    /// <summary>
    /// OEE figures of a production place (or of an aggregate, ProdPlace_Id 0) for a period.
    /// </summary>
    public class Oee
    {
        /// <summary>
        /// Aggregate rows share this class with place rows, so code that groups by ProdPlace_Id
        /// must expect 0 as a key.
        /// </summary>
        public int ProdPlace_Id { get; set; }
        public long? PeriodKeyId { get; set; }
        public TimeSpan PlanProdTimeSpan { get; set; }
        public TimeSpan TotalTimeSpan { get; set; }
        public TimeSpan AvailTimeSpan { get; set; }
        public TimeSpan SchedTimeSpan { get; set; }
        public double? TEEP { get; set; }
        public double? Loading { get; set; }
        public double? Utilization { get; set; }
        public double? QualityGoal { get; set; }
        public double? PerformanceGoal { get; set; }
        public double? AvailabilityGoal { get; set; }
        public double? OEEGoal { get; set; }
        public double? Quality_capped { get; set; }
        public double? Quality { get; set; }
        public double? Performance_capped { get; set; }
        public double? Performance { get; set; }
        public double? Availability_capped { get; set; }
        public double? Availability { get; set; }
        public double? OEE_capped { get; set; }
        public double? OEE { get; set; }
        public double? IEE { get; set; }
        public double? TotalScrappedAmount { get; set; }
        public double? TotalProducedAmount { get; set; }
        /// <summary>
        /// Production time is split into within-orders, after-system-loss and outside-orders spans;
        /// the class does not check that they add up to any total.
        /// </summary>
        public TimeSpan ProductionTimeWithinOrdersSpan { get; set; }
        public TimeSpan ProductionTimeAfterSystemLossSpan { get; set; }
        public TimeSpan ProductionTimeOutsideOrdersSpan { get; set; }
        public TimeSpan EstimProdTimeSpan { get; set; }
        public TimeSpan PlannedDowntimeSpan { get; set; }
        /// <summary>
        /// Loss spans, TotalLossSpan included, are independent values; no total is summed from the
        /// parts here.
        /// </summary>
        public TimeSpan AvailabilityLossSpan { get; set; }
        public TimeSpan QualityLossSpan { get; set; }
        public TimeSpan SpeedLossSpan { get; set; }
        public TimeSpan PerformanceLossSpan { get; set; }
        public TimeSpan SystemLossSpan { get; set; }
        public TimeSpan TotalLossSpan { get; set; }
        public TimeSpan RunTimeSpan { get; set; }
        public TimeSpan AdequateProdTimeSpan { get; set; }
    }
}
