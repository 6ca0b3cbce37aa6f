// Stand-in for the ASL service SDK: overall order, article and team statistics and their client.
using System;
using System.Collections.Generic;
using ASL.Services.Services.OverallStatistics;

namespace ASL.Services.Services.OverallStatistics
{
    /// <summary>The figures a statistics query asks the service to compute.</summary>
    public enum OrderStatisticsField
    {
        planProdAmount,
        prodAmount,
        defectiveAmount,
        defoundAmount,
        OrderName,
        OrderName_Real,
        QuickWayName,
        OrderCode,
        ProductName,
        OrderOEE,
        OrderAmountPlanned,
        OrderAmountProduced,
        BaseOrders,
        TotalReducedProducedAmount,
        TotalReducedCapacityAmount,
        TotalReducedPlannedTime,
        TotalReducedAvailableTime,
        DoneOrders,
        DoneOpenedOrders,
        OpenedOrders,
        Availability,
        AvailableTime,
        PlannedTime,
        DownTime,
        StopTime,
        NonScheduledStopTime,
        ProducedAmount,
        ConfirmedScrapAmount,
        PerformanceRate,
        ScheduleEfficiency,
        Performance,
        Quality,
        PerformanceHistoric,
        QualityHistoric,
        AvailabilityHistoric,
        AvailabilityLoss,
        PerformanceLoss,
        QualityLoss,
        ArticleProducedAmount,
        ArticlePerformanceHistoric,
        ProdPlaceCount
    }

    /// <summary>An order attribute field with its number, name and value.</summary>
    public class CsField
    {
        public int Number { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }
    }

    /// <summary>Statistics of one order on a place; times in seconds, rates as fractions.</summary>
    public class OrderStatistics
    {
        public int ProdPlace_Id { get; set; }
        public string ProdPlaceName { get; set; }
        public int OperatorStation_Id { get; set; }
        public string OperatorStationName { get; set; }
        public long? Order_Id { get; set; }
        public string OrderNumber { get; set; }
        public int? Article_Id { get; set; }
        public string ArticleNumber { get; set; }
        public string ArticleType { get; set; }
        public string ProductDescription { get; set; }
        public string CustomerName { get; set; }
        public string Notes { get; set; }
        public int? UserId { get; set; }
        public bool Active { get; set; }
        public bool Completed { get; set; }
        public int? Priority { get; set; }
        public string TimeZone { get; set; }

        public DateTime? OrderStartTime { get; set; }
        public DateTime? OrderEndTime { get; set; }
        public DateTime? StartTime_planned { get; set; }
        public DateTime? EndTime_planned { get; set; }
        public DateTime? ProdTime_planned { get; set; }
        public DateTime? FirstObStartTime { get; set; }
        public DateTime? FirstObEndTime { get; set; }
        public DateTime? LastObStartTime { get; set; }
        public DateTime? LastObEndTime { get; set; }
        public DateTime? Updated { get; set; }
        public DateTime? ExportDate { get; set; }
        public DateTime? Imported { get; set; }

        public string CS1 { get; set; }
        public string CS2 { get; set; }
        public string CS3 { get; set; }
        public string CS4 { get; set; }
        public string CS5 { get; set; }
        public string CS6 { get; set; }
        public string CS7 { get; set; }
        public string CS8 { get; set; }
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
        public List<CsField> CsFields { get; set; }

        public string AmountUnit { get; set; }
        public double? AmountPerUnit { get; set; }
        public double? AmountPerPulseStart { get; set; }
        public double AmountPerScrapFactor { get; set; }
        public string AmountPerScrapUnit { get; set; }
        public double? EstimatedAmount { get; set; }
        public double? TotalProducedAmount { get; set; }
        public double? TotalScrappedAmount { get; set; }
        public double? ApprovedAmount { get; set; }
        public double? TotalProducedAmountOEE { get; set; }
        public double? TotalScrappedAmountOEE { get; set; }
        public double? ApprovedAmountOEE { get; set; }
        public double? AutoScrap { get; set; }
        public double? AutoScrapOEE { get; set; }
        public double? LastBatchProducedAmount { get; set; }
        public double? LastBatchTotalProducedAmount { get; set; }
        public double? PUTimeStart { get; set; }
        public double? PUTimeEnd { get; set; }
        public double? PUTimeScrapped { get; set; }

        public double? OrderSpecificCost { get; set; }
        public double? MaterialCostPerUnit { get; set; }
        public double? SalesPrice { get; set; }
        public string StatusMPS { get; set; }
        public double? FixtureWeight { get; set; }
        public int? Flag { get; set; }
        public string Extra { get; set; }
        public bool? First { get; set; }
        public bool? Second { get; set; }
        public string ReportNo { get; set; }
        public int? ReportId { get; set; }
        public string ToWorkCenter { get; set; }
        public double? PercLowerPlanned { get; set; }
        public double? PercGreaterPlanned { get; set; }
        public int? ExportStatus { get; set; }
        public int? OrderMaterialSequence { get; set; }
        public double? NumberOfPersonsPlanned { get; set; }
        public double? NumberOfPersonsUsed { get; set; }
        public int? NumberOfPersonsCurrent { get; set; }
        public int? DowntimeOccasionCount { get; set; }

        public double? OPUnitTime { get; set; }
        public double? OPUnitTimeInclPlanningFactor { get; set; }
        public double? GoalCycleTimeMachine { get; set; }
        public double? ChangeOverTimeSec { get; set; }
        public int? RiggTime { get; set; }
        public double? ScheduledTime { get; set; }
        public double? PlannedTime { get; set; }
        public double? NotPlanProd { get; set; }
        public double? AvailTime { get; set; }
        public double? ProdTime { get; set; }
        public double? RunTime { get; set; }
        public double? TotalTime { get; set; }
        public double? EstimProdTime { get; set; }
        public double? AvailLoss { get; set; }
        public double? TechnicalAvailabilityLoss { get; set; }
        public double? SpeedLoss { get; set; }
        public double? SpeedCalcLoss { get; set; }
        public double? ReworkLoss { get; set; }
        public double? SystemLoss { get; set; }
        public double? ScrapLoss { get; set; }
        public double? PerformanceLoss { get; set; }
        public double? QualityLoss { get; set; }

        public double? OEE { get; set; }
        public double? OEE_capped { get; set; }
        public double? OEEGoal { get; set; }
        public double? Availability { get; set; }
        public double? Availability_capped { get; set; }
        public double? AvailabilityGoal { get; set; }
        public double? AvailabilityPerformance { get; set; }
        public double? Performance { get; set; }
        public double? Performance_capped { get; set; }
        public double? PerformanceGoal { get; set; }
        public double? Quality { get; set; }
        public double? Quality_capped { get; set; }
        public double? QualityGoal { get; set; }
        public double? QualityRatio { get; set; }
        public double? TechnicalAvailability { get; set; }
        public double? TechnicalAvailabilityGoal { get; set; }
        public double? IEE { get; set; }
        public double? TEEP { get; set; }
        public double? Loading { get; set; }

        public double? CycleTimeInSeconds { get; set; }
        public double? CycleTimeInUnits { get; set; }
        public double? GoalCycleTimeInSeconds { get; set; }
        public double? GoalCycleTimeInUnits { get; set; }
        public double? MachineGoalCycleTime { get; set; }
        public double? MachineCycleTimeInSeconds { get; set; }
        public double? MachineCycleTimeInUnits { get; set; }
        public double? MedianCycleTimeInSeconds { get; set; }
        public double? MedianCycleTimeInUnits { get; set; }
        public double? SpeedInSeconds { get; set; }
        public double? SpeedInUnits { get; set; }
        public double? SpeedGoalInSeconds { get; set; }
        public double? SpeedGoalInUnits { get; set; }
        public double? MedianSpeedInSeconds { get; set; }
        public double? MedianSpeedInUnits { get; set; }
        public double? PaceInSeconds { get; set; }
        public double? PaceInUnits { get; set; }
        public double? PaceGoalInUnits { get; set; }
        public double? PaceGoalInSeconds { get; set; }

        public double? MCBF { get; set; }
        public double? MOTBF { get; set; }
        public double? MPABF { get; set; }
        public double? MTBD { get; set; }
        public double? MTBF { get; set; }
        public double? MTTA { get; set; }
        public double? MTTR { get; set; }
    }

    /// <summary>Order statistics of one place in one period of a history query.</summary>
    public class OrderHistoryStatistics
    {
        public DateTime PeriodStartTime { get; set; }
        public DateTime PeriodEndTime { get; set; }
        public int ProdPlace_Id { get; set; }
        public long Order_Id { get; set; }
        public string OrderNumber { get; set; }
        public string ArticleNumber { get; set; }
        public string ProductDescription { get; set; }
        public string Notes { get; set; }
        public DateTime? OrderStartTime { get; set; }
        public double? EstimatedAmount { get; set; }
        public double? GoalCycleTimeInSeconds { get; set; }
        public double RiggTime { get; set; }
        public double? TotalProducedAmount { get; set; }
        public double? TotalProducedAmountOEE { get; set; }
        public double? TotalScrappedAmountOEE { get; set; }
        public double? ApprovedAmountOEE { get; set; }
        public double? AmountGoal { get; set; }
        public double? ApprovedAmountGoal { get; set; }
    }

    /// <summary>Statistics of one article on a place or station; times in seconds, rates as fractions.</summary>
    public class ArticleStatistics
    {
        public int ProdPlace_Id { get; set; }
        public int OperatorStation_Id { get; set; }
        public int? ImpMachine_Id { get; set; }
        public int Article_Id { get; set; }
        public string ArticleNumber { get; set; }
        public string ArticleDescription { get; set; }
        public string Notes { get; set; }
        public string TimeZone { get; set; }
        public string TimeZoneId { get; set; }
        public int UtcOffsetSeconds { get; set; }

        public string CS1 { get; set; }
        public string CS2 { get; set; }
        public string CS3 { get; set; }
        public string CS4 { get; set; }
        public string CS5 { get; set; }
        public string CS6 { get; set; }
        public string CS7 { get; set; }
        public string CS8 { get; set; }

        public double? TotalProducedAmount { get; set; }
        public double? TotalScrappedAmount { get; set; }
        public double? ApprovedAmount { get; set; }
        public double? TotalProducedAmountOEE { get; set; }
        public double? TotalScrappedAmountOEE { get; set; }
        public double? ApprovedAmountOEE { get; set; }
        public double? AutoScrap { get; set; }
        public double? AutoScrapOEE { get; set; }

        public double? RiggTime { get; set; }
        public double? ScheduledTime { get; set; }
        public double? PlannedTime { get; set; }
        public double? NotPlanProd { get; set; }
        public double? AvailTime { get; set; }
        public double? ProdTime { get; set; }
        public double? RunTime { get; set; }
        public double? TotalTime { get; set; }
        public double? EstimProdTime { get; set; }
        public double? AvailLoss { get; set; }
        public double? TechnicalAvailabilityLoss { get; set; }
        public double? SpeedLoss { get; set; }
        public double? SpeedCalcLoss { get; set; }
        public double? ReworkLoss { get; set; }
        public double? SystemLoss { get; set; }
        public double? ScrapLoss { get; set; }
        public double? PerformanceLoss { get; set; }
        public double? QualityLoss { get; set; }

        public double? OEE { get; set; }
        public double? OEE_capped { get; set; }
        public double? OEEGoal { get; set; }
        public double? Availability { get; set; }
        public double? Availability_capped { get; set; }
        public double? AvailabilityGoal { get; set; }
        public double? AvailabilityPerformance { get; set; }
        public double? Performance { get; set; }
        public double? Performance_capped { get; set; }
        public double? PerformanceGoal { get; set; }
        public double? Quality { get; set; }
        public double? Quality_capped { get; set; }
        public double? QualityGoal { get; set; }
        public double? QualityRatio { get; set; }
        public double? TechnicalAvailability { get; set; }
        public double? TechnicalAvailabilityGoal { get; set; }
        public double? IEE { get; set; }
        public double? TEEP { get; set; }
        public double? Loading { get; set; }

        public double? CycleTimeInSeconds { get; set; }
        public double? CycleTimeInUnits { get; set; }
        public double? GoalCycleTimeInSeconds { get; set; }
        public double? GoalCycleTimeInUnits { get; set; }
        public double? MachineGoalCycleTime { get; set; }
        public double? MachineCycleTimeInSeconds { get; set; }
        public double? MachineCycleTimeInUnits { get; set; }
        public double? SpeedInSeconds { get; set; }
        public double? SpeedInUnits { get; set; }
        public double? SpeedGoalInSeconds { get; set; }
        public double? SpeedGoalInUnits { get; set; }
        public double? PaceInSeconds { get; set; }
        public double? PaceInUnits { get; set; }
        public double? PaceGoalInSeconds { get; set; }
        public double? PaceGoalInUnits { get; set; }

        public double? MCBF { get; set; }
        public double? MOTBF { get; set; }
        public double? MPABF { get; set; }
        public double? MTBD { get; set; }
        public double? MTBF { get; set; }
        public double? MTTA { get; set; }
        public double? MTTR { get; set; }
    }
}

namespace ASL.Services.Services.OverallStatistics.TeamHistory
{
    /// <summary>Figures of one team on a place in one period of a history query.</summary>
    public class TeamHistoryStatistics
    {
        public DateTime PeriodStartTime { get; set; }
        public DateTime PeriodEndTime { get; set; }
        public int ProdPlace_Id { get; set; }
        public int Team_Id { get; set; }
        public string TeamName { get; set; }
        public string TeamColor { get; set; }
        public double? OEE { get; set; }
        public double TotalProducedAmount { get; set; }
        public double TotalProducedAmountOEE { get; set; }
        public double TotalScrappedAmount { get; set; }
        public double TotalScrappedAmountOEE { get; set; }
    }
}

namespace ASL.Client
{
    /// <summary>Order statistics of the filter's selection, computing the asked fields.</summary>
    public class OrderStatisticsClient : ASLClientBase<List<OrderStatistics>>
    {
        public OrderStatisticsClient(string baseUrl, DataFilter filter, int maxAge, List<OrderStatisticsField> fields) : base(baseUrl, maxAge)
        {
            Arg(filter);
            Arg("Fields", fields);
        }
    }
}
