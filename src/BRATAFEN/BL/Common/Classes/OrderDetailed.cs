/*
 * Carries one order on a production place as flat settable properties with no logic. It holds ids
 * for the place, station, site, department, order and article; CS name and value strings; people,
 * cost and goal figures; flags; and ZonedDateTime times, all of them nullable. Values are set
 * independently, so for example EstimatedAmount and AmountPerUnit are never cross-checked.
 */
using NodaTime;

namespace BRATAFEN.BL.Common.Classes
{
    /// <summary>
    /// One order running on a production place, with its custom fields and its times zoned in the
    /// order's own time zone.
    /// </summary>
    public class OrderDetailed
    {
        public int ProdPlaceId { get; set; }
        public int OperatorStationId { get; set; }
        public int SiteId { get; set; }
        public int DepartmentId { get; set; }
        /// <summary>
        /// OrderId is a long while the other ids are ints; all are non-nullable and read 0 when
        /// unset.
        /// </summary>
        public long OrderId { get; set; }
        public string OrderNo { get; set; }
        public string ProductNo { get; set; }
        public int ArticleId { get; set; }
        public string ArticleDescription { get; set; }
        public string ArticleType { get; set; }
        public string Description { get; set; }
        public string Notes { get; set; }
        public string ProdPlaceDes { get; set; }
        public string ProdPlaceNotes { get; set; }

        /// <summary>
        /// There are fourteen name properties against eighteen value properties. CS15 to CS18 have
        /// no matching name field, so code that pairs names with values by number must handle the
        /// missing names.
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

        /// <summary>
        /// Person counts are nullable doubles, so a fractional count such as 1.5 fits.
        /// </summary>
        public double? NumberOfPersonsCurrent { get; set; }
        public double? NumberOfPersonsPlanned { get; set; }
        public double? NumberOfPersonsUsed { get; set; }
        public double? OrderSpecificCost { get; set; }
        public double? SalesPrice { get; set; }
        public double? MaterialCostPerUnit { get; set; }
        public int? MultipleOrdersType { get; set; }
        public string StatusColor { get; set; }
        /// <summary>
        /// The speed goal is held three ways: in units, in seconds and unqualified.
        /// GoalCycleTimeMachine, by contrast, is a non-nullable double that reads 0 when unset.
        /// </summary>
        public double? SpeedGoalInUnits { get; set; }
        public double? SpeedGoalInSeconds { get; set; }
        public double? SpeedGoal { get; set; }
        public double GoalCycleTimeMachine { get; set; }
        public string StatusMPS { get; set; }
        public double? FixtureWeight { get; set; }
        public int? OrderMaterialSequence { get; set; }
        public int? ReportId { get; set; }
        public string ReportNo { get; set; }
        public double? OpUnitTime { get; set; }
        public double? OpUnitTimeInclPlanningFactor { get; set; }
        public double? EstimatedAmount { get; set; }
        /// <summary>
        /// AmountPerUnit is a non-nullable int while AmountPerPulseStart is a double?, so a value
        /// like 2.5 fits only the latter.
        /// </summary>
        public int AmountPerUnit { get; set; }
        public double? AmountPerPulseStart { get; set; }
        public int? RiggTime { get; set; }
        public double? OEEGoal { get; set; }
        public double? PerformanceGoal { get; set; }
        public double? QualityGoal { get; set; }
        /// <summary>
        /// Active and Completed are plain bools that default to false, unlike in OrderBatch where
        /// they are bool?; First and Second stay bool? here.
        /// </summary>
        public bool Active { get; set; }
        public bool Completed { get; set; }
        public bool? First { get; set; }
        public bool? Second { get; set; }
        public string Extra { get; set; }
        public int? Flag { get; set; }
        public int? UserId { get; set; }
        public int? SACodeId { get; set; }
        public int? ExportStatus { get; set; }
        /// <summary>
        /// The two percentages are separate nullable values, and no range is enforced on them here.
        /// </summary>
        public double? PercGreaterPlanned { get; set; }
        public double? PercLowerPlanned { get; set; }
        public string ToWorkCenter { get; set; }
        public int? Priority { get; set; }
        public int? UnitId { get; set; }

        /// <summary>
        /// Every zoned time is nullable, so an order can exist with no start. Each value keeps its
        /// own zone, so comparing two of them is clearest after ToInstant().
        /// </summary>
        public ZonedDateTime? StartTime { get; set; }
        public ZonedDateTime? EndTime { get; set; }
        public ZonedDateTime? Updated { get; set; }
        public ZonedDateTime? ExportDate { get; set; }
        public ZonedDateTime? Imported { get; set; }
        public ZonedDateTime? ProdTimePlanned { get; set; }
        public ZonedDateTime? StartTimePlanned { get; set; }
        public ZonedDateTime? EndTimePlanned { get; set; }
    }
}
