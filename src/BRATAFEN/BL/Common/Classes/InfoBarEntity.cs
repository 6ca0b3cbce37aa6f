/*
 * Holds one info bar row as flat properties in blocks, most of them headed by an IsSet flag that
 * defaults to false. A reader should check a block's flag before trusting its values, because an
 * unfilled nullable figure and one the source left empty both read as null. Times are NodaTime
 * ZonedDateTime values.
 */
using NodaTime;

namespace BRATAFEN.BL.Common.Classes
{
    /// <summary>
    /// The info bar entry of an active order on a production place. The IsSet... flags tell which
    /// groups of figures have been filled in so far.
    /// </summary>
    public class InfoBarEntity
    {
        public int ProdPlaceId { get; set; }
        public string ProdPlaceName { get; set; }
        /// <summary>
        /// OrderId is a nullable long, so an entry can exist without an order id.
        /// </summary>
        public long? OrderId { get; set; }
        public string OrderNo { get; set; }
        public string ProductNo { get; set; }
        public int? AmountPerUnit { get; set; }
        public double? EstimatedAmount { get; set; }
        public ZonedDateTime? StartTime { get; set; }
        public ZonedDateTime? PlannedEndTime { get; set; }
        public ZonedDateTime? IdealEndTime { get; set; }
        public ZonedDateTime? CalculatedEndTime { get; set; }
        /// <summary>True when the order started more days ago than the history depth.</summary>
        public bool NotCalcOrderTime { get; set; }

        public bool IsSetCommonData { get; set; }
        public string DtoColor { get; set; }
        public string DTTypeName { get; set; }
        public int? DTTypeGroup_Id { get; set; }
        public ZonedDateTime? DtoBeginTime { get; set; }
        /// <summary>
        /// MachineStatus and Status are separate nullable ints, and no mapping between them is
        /// defined here.
        /// </summary>
        public int? MachineStatus { get; set; }
        public int? Status { get; set; }

        public bool IsSetOrderAmountData { get; set; }
        public double? ProducedAmount { get; set; }
        public double? ApprovedAmount { get; set; }
        public double? ScrappedAmount { get; set; }
        public string UnitsAmount { get; set; }

        public bool IsSetTodayAmountData { get; set; }
        public double? ProducedAmountToday { get; set; }

        public bool IsSetSpeedData { get; set; }
        public double? Speed { get; set; }
        public double? SpeedGoal { get; set; }
        public string UnitsSpeed { get; set; }
        public double? CycleTime { get; set; }
        public double? CycleTimeGoal { get; set; }
        public double? MachineCycleTime { get; set; }
        public double? MachineCycleTimeGoal { get; set; }

        public bool IsSetPaceData { get; set; }
        public double? Pace { get; set; }
        public string UnitsPace { get; set; }

        /// <summary>
        /// The OEE block has no IsSet flag of its own, so null is the only sign that a value is
        /// missing.
        /// </summary>
        public double? OEE { get; set; }
        public double? OEEGoal { get; set; }
        public double? OEEWeek { get; set; }
        public double? OEEWeekGoal { get; set; }
        public double? OEEShift { get; set; }
        public double? OEEShiftGoal { get; set; }

        public bool IsSetTimeOverheadData { get; set; }
        public double? TimeOverhead { get; set; }

        public bool IsSetProductivityData { get; set; }
        /// <summary>
        /// Non-nullable and read as 0 before IsSetProductivityData is set, so the flag is the only
        /// way to tell a real zero from an unset value.
        /// </summary>
        public double Productivity { get; set; }

        /// <summary>Changeover time in minutes.</summary>
        public double? ChangeoverTime { get; set; }
        /// <summary>Planned changeover time in minutes.</summary>
        public int? PlannedChangeoverTime { get; set; }
    }
}
