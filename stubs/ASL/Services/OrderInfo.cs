// Stand-in for the ASL service SDK: order, order batch and detailed order DTOs.
using System;

namespace ASL.Services.Services.OrderInfo
{
    /// <summary>An order on a place; StartTime is a local time of TimeZone, OpUnitTime and RiggTime in seconds.</summary>
    public class OrderInfoDTO
    {
        public long Order_Id { get; set; }
        public string OrderNumber { get; set; }
        public string ArticleNumber { get; set; }
        public string Description { get; set; }
        public string ProductDescription { get; set; }
        public string Notes { get; set; }
        public int ProdPlace_Id { get; set; }
        public string ProdPlaceDes { get; set; }
        public int OperatorStation_Id { get; set; }
        public int Department_Id { get; set; }
        public int Site_Id { get; set; }
        public decimal? EstimatedAmount { get; set; }
        public double? OpUnitTime { get; set; }
        public int? RiggTime { get; set; }
        public double? OEEGoal { get; set; }
        public double? AvailabilityGoal { get; set; }
        public DateTime? StartTime { get; set; }
        public string TimeZone { get; set; }
    }

    /// <summary>A batch of an order; times are local times of TimeZone.</summary>
    public class OrderBatch
    {
        public long OrderBatchId { get; set; }
        public string BatchNumber { get; set; }
        public long OrderId { get; set; }
        public string ReferenceNumber { get; set; }
        public int OperatorStationId { get; set; }
        public string OperatorStationName { get; set; }
        public string ProdplaceName { get; set; }
        public string CS1 { get; set; }
        public string CS2 { get; set; }
        public string CS3 { get; set; }
        public string CS4 { get; set; }
        public DateTime? StartTime { get; set; }
        public DateTime? EndTime { get; set; }
        public DateTime? BatchStartTimePlanned { get; set; }
        public DateTime? BatchEndTimePlanned { get; set; }
        public string TimeZone { get; set; }
        public string MaterialInputs { get; set; }
        public int? NumberOfPersons { get; set; }
        public int? AmountPlanned { get; set; }
        public double ProducedAmount { get; set; }
        public double ScrappedAmount { get; set; }
        public double? ApprovedAmount { get; set; }
        public double? ProducedAmountOee { get; set; }
        public double? ScrappedAmountOee { get; set; }
        public double? ApprovedAmountOee { get; set; }
        public double? AmountPerPulseStart { get; set; }
        public double? AmountPerUnit { get; set; }
        public double? AmountPerScrapFactor { get; set; }
        public int? Weight { get; set; }
        public int? UserId { get; set; }
        public int? ExportStatus { get; set; }
        public int? Pallet_Id { get; set; }
        public bool? Active { get; set; }
        public bool? Completed { get; set; }
    }

    /// <summary>An order on a place with all its details; times are local times of TimeZone,
    /// OpUnitTime, GoalCycleTimeMachine and RiggTime in seconds.</summary>
    public class OrderInfoDetailedDTO
    {
        public long Order_Id { get; set; }
        public string Order_No { get; set; }
        public string ProductNo { get; set; }
        public int Article_Id { get; set; }
        public string ArticleDescription { get; set; }
        public string ArticleType { get; set; }
        public string Description { get; set; }
        public string Notes { get; set; }
        public int ProdPlace_Id { get; set; }
        public string ProdPlaceDes { get; set; }
        public string ProdPlaceNotes { get; set; }
        public int OperatorStation_Id { get; set; }
        public int Department_Id { get; set; }
        public int Site_Id { get; set; }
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
        public string CS9 { get; set; }
        public string CS10 { get; set; }
        public string CS11 { get; set; }
        public string CS12 { get; set; }
        public string CS13 { get; set; }
        public string CS14 { get; set; }
        public string CS15 { get; set; }
        public string CS16 { get; set; }
        public string CS17 { get; set; }
        public string CS18 { get; set; }
        public double? NumberOfPersonsCurrent { get; set; }
        public double? NumberOfPersonsPlanned { get; set; }
        public double? NumberOfPersonsUsed { get; set; }
        public double? OrderSpecificCost { get; set; }
        public double? SalesPrice { get; set; }
        public double? MaterialCostPerUnit { get; set; }
        public int? MultipleOrdersType { get; set; }
        public string StatusColor { get; set; }
        public string StatusMPS { get; set; }
        public double? SpeedGoalInUnits { get; set; }
        public double? SpeedGoalInSeconds { get; set; }
        public double? SpeedGoal { get; set; }
        public double GoalCycleTimeMachine { get; set; }
        public double? FixtureWeight { get; set; }
        public int? OrderMaterialSequence { get; set; }
        public int? ReportId { get; set; }
        public string ReportNo { get; set; }
        public double? OpUnitTime { get; set; }
        public double? OpUnitTimeInclPlanningFactor { get; set; }
        public double? EstimatedAmount { get; set; }
        public int AmountPerUnit { get; set; }
        public double? AmountPerPulseStart { get; set; }
        public int? RiggTime { get; set; }
        public double? OEEGoal { get; set; }
        public double? PerformanceGoal { get; set; }
        public double? QualityGoal { get; set; }
        public bool Active { get; set; }
        public bool Completed { get; set; }
        public bool? First { get; set; }
        public bool? Second { get; set; }
        public string Extra { get; set; }
        public int? Flag { get; set; }
        public int? UserId { get; set; }
        public int? SACode_Id { get; set; }
        public int? ExportStatus { get; set; }
        public double? PercGreaterPlanned { get; set; }
        public double? PercLowerPlanned { get; set; }
        public string ToWorkCenter { get; set; }
        public int? Priority { get; set; }
        public int? Unit_id { get; set; }
        public DateTime? StartTime { get; set; }
        public DateTime? EndTime { get; set; }
        public DateTime? Updated { get; set; }
        public DateTime? ExportDate { get; set; }
        public DateTime? Imported { get; set; }
        public DateTime? ProdTime_planned { get; set; }
        public DateTime? StartTime_planned { get; set; }
        public DateTime? EndTime_planned { get; set; }
        public string TimeZone { get; set; }
    }
}
