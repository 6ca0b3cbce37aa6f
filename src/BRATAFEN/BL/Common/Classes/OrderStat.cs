/*
 * Holds the overall statistics of one order as a plain property bag with no logic of its own.
 * Whatever code builds it assigns every figure, and consumers only read them back. Because no
 * property is computed from another, the related values can disagree unless the builder keeps them
 * consistent. Examples are OEE and its parts, the Capped variants, and the InUnits and InSeconds
 * pairs. Nullable members can report "no value", while non-nullable ones read 0 or false until
 * they are set.
 */
using System.Collections.Generic;
using NodaTime;

namespace BRATAFEN.BL.Common.Classes
{
    /// <summary>
    /// Overall statistics of one order: its master data, times zoned in the order's time zone,
    /// amounts, rates, losses and mean times. Missing figures are zero, missing per-unit and goal
    /// cycle values are one.
    /// </summary>
    public class OrderStat
    {
        /// <summary>
        /// ProdPlace_Id is a non-nullable int, so an object that was never filled reads 0 here. The
        /// order, product, station and user ids below are nullable and read null instead.
        /// </summary>
        public int ProdPlace_Id { get; set; }
        public string ProdPlaceName { get; set; }
        public int? OperatorStationId { get; set; }
        public string OperatorStationName { get; set; }
        /// <summary>
        /// OrderId is a long, while every other id in this class is an int, so code that copies ids
        /// between fields has to keep the wider type.
        /// </summary>
        public long? OrderId { get; set; }
        public string OrderNumber { get; set; }
        public int? ProductId { get; set; }
        public string ProductNumber { get; set; }
        public string ProductDescription { get; set; }
        public string ProductType { get; set; }
        public string CustomerName { get; set; }
        public string Notes { get; set; }
        /// <summary>
        /// Active and Completed are plain bools that default to false. First and Second are
        /// nullable, so they can also be null, meaning not set.
        /// </summary>
        public bool Active { get; set; }
        public bool Completed { get; set; }
        public bool? First { get; set; }
        public bool? Second { get; set; }
        public int? Flag { get; set; }
        public string Extra { get; set; }
        public int? UserId { get; set; }
        public int? Priority { get; set; }
        public string StatusMPS { get; set; }
        public string ReportNo { get; set; }
        public int? ReportId { get; set; }
        public int? OrderMaterialSequence { get; set; }
        public string ToWorkCenter { get; set; }
        public int? ExportStatus { get; set; }
        /// <summary>
        /// These planned percentages and FixtureWeight are nullable doubles, so a missing value
        /// stays null rather than turning into 0.
        /// </summary>
        public double? PercLowerPlanned { get; set; }
        public double? PercGreaterPlanned { get; set; }
        public double? FixtureWeight { get; set; }
        public string AmountUnit { get; set; }
        /// <summary>
        /// AmountPerScrapUnit is a string, while AmountPerScrapFactor further down is a double.
        /// Nothing in this class converts between the two.
        /// </summary>
        public string AmountPerScrapUnit { get; set; }

        /// <summary>
        /// The CS names and the CS values are separate flat strings, and CsFields is an additional
        /// list that is null until assigned. Nothing here keeps the flat properties and the list in
        /// step.
        /// </summary>
        public string CS1Name { get; set; }
        public string CS2Name { get; set; }
        public string CS3Name { get; set; }
        public string CS4Name { get; set; }
        public string CS5Name { get; set; }
        public string CS6Name { get; set; }
        public string CS7Name { get; set; }
        public string CS8Name { get; set; }
        public string CS9Name { get; set; }
        public string CS10Name { get; set; }
        public string CS11Name { get; set; }
        public string CS12Name { get; set; }
        public string CS13Name { get; set; }
        public string CS14Name { get; set; }
        public string CS1 { get; set; }
        public string CS2 { get; set; }
        public string CS3 { get; set; }
        public string CS4 { get; set; }
        public string CS5 { get; set; }
        public string CS6 { get; set; }
        public string CS7 { get; set; }
        public string CS8 { get; set; }
        public List<CsField> CsFields { get; set; }

        /// <summary>
        /// Each ZonedDateTime keeps an instant together with its time zone, so no separate zone
        /// field is needed. Every one of them is nullable and stays null when unset.
        /// </summary>
        public ZonedDateTime? StartTime { get; set; }
        public ZonedDateTime? EndTime { get; set; }
        public ZonedDateTime? StartTimePlanned { get; set; }
        public ZonedDateTime? EndTimePlanned { get; set; }
        public ZonedDateTime? ProdTimePlanned { get; set; }
        public ZonedDateTime? FirstObStartTime { get; set; }
        public ZonedDateTime? FirstObEndTime { get; set; }
        public ZonedDateTime? LastObStartTime { get; set; }
        public ZonedDateTime? LastObEndTime { get; set; }
        public ZonedDateTime? Updated { get; set; }
        public ZonedDateTime? ExportDate { get; set; }
        public ZonedDateTime? Imported { get; set; }

        /// <summary>
        /// These cost, amount and person figures are non-nullable doubles that read 0 when never
        /// assigned. SalesPrice is the one nullable exception.
        /// </summary>
        public double OrderSpecificCost { get; set; }
        public double? SalesPrice { get; set; }
        public double MaterialCostPerUnit { get; set; }
        public double EstimatedAmount { get; set; }
        public double NumberOfPersonsPlanned { get; set; }
        public double NumberOfPersonsUsed { get; set; }
        public double NumberOfPersonsCurrent { get; set; }
        public double AmountPerUnit { get; set; }
        public double AmountPerPulseStart { get; set; }
        public double AmountPerScrapFactor { get; set; }
        /// <summary>Goal cycle time from the order's OP unit time; 1 when the order has none.</summary>
        public double GoalCycleTime { get; set; }
        public double GoalCycleTimeMachine { get; set; }
        public double? OPUnitTimeInclPlanningFactor { get; set; }
        /// <summary>Planned changeover (rigg) time of the order.</summary>
        public int? ChangeOverTime { get; set; }
        /// <summary>
        /// ChangeOverTimeSec is stored independently of the nullable int ChangeOverTime above.
        /// Neither one is derived from the other in this class.
        /// </summary>
        public double ChangeOverTimeSec { get; set; }
        public int DowntimeOccasionCount { get; set; }

        /// <summary>
        /// Most speed, pace and cycle figures come as an InUnits and InSeconds pair. Both halves
        /// are stored separately, so changing one does not update the other. Only
        /// MedianSpeedInUnits, PaceInUnits and PaceInSeconds are nullable.
        /// </summary>
        public double MedianSpeedInSeconds { get; set; }
        public double? MedianSpeedInUnits { get; set; }
        public double MedianCycleTimeInSeconds { get; set; }
        public double MedianCycleTimeInUnits { get; set; }
        public double PaceGoalInUnits { get; set; }
        public double PaceGoalInSeconds { get; set; }
        public double? PaceInUnits { get; set; }
        public double? PaceInSeconds { get; set; }
        public double SpeedInUnits { get; set; }
        public double SpeedInSeconds { get; set; }
        public double SpeedGoalInUnits { get; set; }
        public double SpeedGoalInSeconds { get; set; }
        public double CycleTimeInUnits { get; set; }
        public double CycleTimeInSeconds { get; set; }
        public double GoalCycleTimeInUnits { get; set; }
        public double GoalCycleTimeInSeconds { get; set; }
        public double MachineGoalCycleTime { get; set; }
        public double MachineCycleTimeInSeconds { get; set; }
        public double MachineCycleTimeInUnits { get; set; }

        /// <summary>
        /// All the time figures are nullable doubles, so null means not available rather than zero
        /// time.
        /// </summary>
        public double? TotalTime { get; set; }
        public double? ScheduledTime { get; set; }
        public double? PlannedTime { get; set; }
        public double? NotPlanProd { get; set; }
        public double? AvailTime { get; set; }
        public double? ProdTime { get; set; }
        public double? RunTime { get; set; }
        public double? EstimProdTime { get; set; }

        /// <summary>
        /// Every loss except ScrapLoss is nullable. ScrapLoss therefore reads 0 when unset, while
        /// the others read null.
        /// </summary>
        public double? AvailLoss { get; set; }
        public double? TechnicalAvailabilityLoss { get; set; }
        public double? SpeedLoss { get; set; }
        public double? SpeedCalcLoss { get; set; }
        public double? PerformanceLoss { get; set; }
        public double? QualityLoss { get; set; }
        public double? ReworkLoss { get; set; }
        public double? SystemLoss { get; set; }
        public double ScrapLoss { get; set; }

        /// <summary>
        /// Produced, scrapped and approved amounts each have an OEE variant that is stored
        /// separately. ApprovedAmount is not computed here from the produced and scrapped amounts.
        /// </summary>
        public double? AutoScrap { get; set; }
        public double? AutoScrapOEE { get; set; }
        public double TotalProducedAmount { get; set; }
        public double TotalScrappedAmount { get; set; }
        public double TotalProducedAmountOEE { get; set; }
        public double TotalScrappedAmountOEE { get; set; }
        public double ApprovedAmount { get; set; }
        public double ApprovedAmountOEE { get; set; }
        public double PuStartAmount { get; set; }
        public double PuEndAmount { get; set; }
        public double PuScrappedAmount { get; set; }
        public double LastBatchProducedCalculated { get; set; }
        public double? LastBatchProducedFromBatchTable { get; set; }

        /// <summary>
        /// OEE, Availability, Performance and Quality are independent setters. Setting one does not
        /// change OEE, and the Capped variants are not clamped by this class.
        /// </summary>
        public double OEE { get; set; }
        public double OEECapped { get; set; }
        /// <summary>
        /// Goal values are nullable, so a missing goal can be told apart from a goal of 0.
        /// </summary>
        public double? OEEGoal { get; set; }
        public double Availability { get; set; }
        public double AvailabilityCapped { get; set; }
        public double? AvailabilityGoal { get; set; }
        public double AvailabilityPerformance { get; set; }
        public double Performance { get; set; }
        public double PerformanceCapped { get; set; }
        public double? PerformanceGoal { get; set; }
        public double Quality { get; set; }
        public double QualityCapped { get; set; }
        public double? QualityGoal { get; set; }
        public double QualityRatio { get; set; }
        public double TechnicalAvailability { get; set; }
        public double? TechnicalAvailabilityGoal { get; set; }
        public double IEE { get; set; }
        public double TEEP { get; set; }
        public double Loading { get; set; }

        /// <summary>
        /// The mean-between and mean-time figures are non-nullable doubles that read 0 until
        /// assigned.
        /// </summary>
        public double MCBF { get; set; }
        public double MOTBF { get; set; }
        public double MPABF { get; set; }
        public double MTBD { get; set; }
        public double MTBF { get; set; }
        public double MTTA { get; set; }
        public double MTTR { get; set; }

        /// <summary>Time unit coefficient the statistics were requested with.</summary>
        public int TimeUnitCoeff { get; set; }
    }
}
