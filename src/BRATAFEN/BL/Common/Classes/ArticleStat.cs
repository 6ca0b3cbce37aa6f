/*
 * A flat record of one article's production figures, with no behaviour. Every figure is its own
 * settable property and none is computed from another, so code that changes one figure must set
 * any related figure it wants kept consistent. Figures are nullable doubles, which keeps a missing
 * value distinct from zero.
 */
namespace BRATAFEN.BL.Common.Classes
{
    /// <summary>
    /// Production statistics of an article on a production place or operator station.
    /// </summary>
    public class ArticleStat
    {
        /// <summary>
        /// CS1 to CS8 are free strings with nothing tying them to one another; unset ones stay
        /// null.
        /// </summary>
        public string CS1 { get; set; }
        public string CS2 { get; set; }
        public string CS3 { get; set; }
        public string CS4 { get; set; }
        public string CS5 { get; set; }
        public string CS6 { get; set; }
        public string CS7 { get; set; }
        public string CS8 { get; set; }
        /// <summary>
        /// Figures come in groups, such as an amount and its OEE variant. Each member is stored on
        /// its own, so a null in one says nothing about the other.
        /// </summary>
        public double? ApprovedAmount { get; set; }
        public double? ApprovedAmountOEE { get; set; }
        public string ArticleDescription { get; set; }
        public double? AutoScrap { get; set; }
        public double? AutoScrapOEE { get; set; }
        public double? Availability { get; set; }
        public double? AvailabilityGoal { get; set; }
        public double? AvailabilityPerformance { get; set; }
        /// <summary>
        /// The capped and uncapped values are independent properties. The class keeps no relation
        /// between them, so both must be filled wherever both are read.
        /// </summary>
        public double? Availability_capped { get; set; }
        public double? AvailLoss { get; set; }
        public double? AvailTime { get; set; }
        /// <summary>
        /// Cycle time, pace and speed each appear in seconds and in units; no conversion between
        /// the two forms happens in this class.
        /// </summary>
        public double? CycleTimeInSeconds { get; set; }
        public double? CycleTimeInUnits { get; set; }
        public double? EstimProdTime { get; set; }
        public double? GoalCycleTimeInSeconds { get; set; }
        public double? GoalCycleTimeInUnits { get; set; }
        public double? IEE { get; set; }
        /// <summary>
        /// The only nullable id here: a row with no ImpMachine_Id keeps null rather than 0.
        /// </summary>
        public int? ImpMachine_Id { get; set; }
        public double? Loading { get; set; }
        public double? MachineCycleTimeInSeconds { get; set; }
        public double? MachineCycleTimeInUnits { get; set; }
        public double? MachineGoalCycleTime { get; set; }
        public double? MCBF { get; set; }
        public double? MOTBF { get; set; }
        public double? MPABF { get; set; }
        public double? MTBD { get; set; }
        public double? MTBF { get; set; }
        public double? MTTA { get; set; }
        public double? MTTR { get; set; }
        public double? NotPlanProd { get; set; }
        public double? OEE { get; set; }
        public double? OEEGoal { get; set; }
        public double? OEE_capped { get; set; }
        /// <summary>
        /// Non-nullable, so an unset station id reads as 0; ProdPlace_Id and Article_Id behave the
        /// same way.
        /// </summary>
        public int OperatorStation_Id { get; set; }
        public double? PaceGoalInSeconds { get; set; }
        public double? PaceGoalInUnits { get; set; }
        public double? PaceInSeconds { get; set; }
        public double? PaceInUnits { get; set; }
        public double? Performance { get; set; }
        public double? PerformanceGoal { get; set; }
        public double? PerformanceLoss { get; set; }
        public double? Performance_capped { get; set; }
        public double? PlannedTime { get; set; }
        public int ProdPlace_Id { get; set; }
        public double? ProdTime { get; set; }
        public double? Quality { get; set; }
        public double? QualityGoal { get; set; }
        public double? QualityLoss { get; set; }
        public double? QualityRatio { get; set; }
        public double? Quality_capped { get; set; }
        public double? ReworkLoss { get; set; }
        public double? RiggTime { get; set; }
        public double? RunTime { get; set; }
        public double? ScheduledTime { get; set; }
        public double? ScrapLoss { get; set; }
        public double? SpeedCalcLoss { get; set; }
        public double? SpeedGoalInSeconds { get; set; }
        public double? SpeedGoalInUnits { get; set; }
        public double? SpeedInSeconds { get; set; }
        public double? SpeedInUnits { get; set; }
        public double? SpeedLoss { get; set; }
        public double? SystemLoss { get; set; }
        public double? TechnicalAvailability { get; set; }
        public double? TechnicalAvailabilityGoal { get; set; }
        public double? TechnicalAvailabilityLoss { get; set; }
        public double? TEEP { get; set; }
        /// <summary>
        /// Zone information arrives as two strings and a whole-second offset, so 3600 stands for
        /// one hour. The class never checks that the three agree.
        /// </summary>
        public string TimeZone { get; set; }
        public string TimeZoneId { get; set; }
        public double? TotalProducedAmount { get; set; }
        public double? TotalProducedAmountOEE { get; set; }
        public double? TotalScrappedAmount { get; set; }
        public double? TotalScrappedAmountOEE { get; set; }
        public double? TotalTime { get; set; }
        public int UtcOffsetSeconds { get; set; }
        public int Article_Id { get; set; }
        public string Notes { get; set; }
        public string ArticleNumber { get; set; }
    }
}
