/*
 * Gathers what a machine info page shows for one production place into a single flat object with
 * no behaviour. Its fields form blocks for state and downtime, current orders, amounts, pace and
 * cycle time and speed, and OEE and availability. Its times are plain DateTime values with no
 * zone, unlike the NodaTime types used elsewhere in this namespace. Each value is set
 * independently by whatever fills the page.
 */
using System;

namespace BRATAFEN.BL.Common.Classes
{
    /// <summary>
    /// The machine info page of a production place: state, current orders, amounts, pace, speed
    /// and OEE figures. A figure whose source had no data stays null.
    /// </summary>
    public class DtoPageMachineInfo
    {
        public int ProdPlaceId { get; set; }
        public string ProdPlaceName { get; set; }
        public ProdplaceState State { get; set; }
        public string TeamName { get; set; }
        /// <summary>
        /// Duration is a nullable long, so an unknown duration is null rather than 0.
        /// </summary>
        public long? Duration { get; set; }
        public string DTTypeName { get; set; }
        public DateTime? DtoStartTime { get; set; }

        /// <summary>
        /// HasMultipleOrders is a plain bool, while OrderNo and ArticleNo are single strings that
        /// hold one value whichever way the flag is set.
        /// </summary>
        public bool HasMultipleOrders { get; set; }
        public string OrderNo { get; set; }
        public string ArticleNo { get; set; }
        public int? AmountPerUnitCurrentOrder { get; set; }
        public DateTime? OrderStartTime { get; set; }
        public DateTime? PlannedOrderEndTime { get; set; }
        public DateTime? IdealOrderEndTime { get; set; }
        public DateTime? CalculatedOrderEndTime { get; set; }
        /// <summary>
        /// PlannedChangeOver is a non-nullable int that reads 0 when unset, while ChangeOver is a
        /// nullable double; comparing the two needs a conversion and a null check.
        /// </summary>
        public int PlannedChangeOver { get; set; }
        public double? ChangeOver { get; set; }
        public double? TimeOverhead { get; set; }
        public double? TimeUsedWithinCurrentCycle { get; set; }
        public OrderCSHistorical CsFields { get; set; }

        /// <summary>
        /// Amounts come in plain and Pieces variants that are filled independently; LeftOnOrder is
        /// not computed here from EstimatedAmount and ProducedAmount.
        /// </summary>
        public double? EstimatedAmount { get; set; }
        public double? EstimatedAmountPieces { get; set; }
        public double? ProducedAmount { get; set; }
        public double? ApprovedAmount { get; set; }
        public double? ApprovedAmountPieces { get; set; }
        public double? ScrappedAmount { get; set; }
        public double? LeftOnOrder { get; set; }
        public double? LeftOnOrderPieces { get; set; }
        /// <summary>
        /// AmountUnits and Units are separate strings, and nothing ties them to each other.
        /// </summary>
        public string AmountUnits { get; set; }
        public double? ProducedAmountToday { get; set; }
        public double? ProducedMachineAmountToday { get; set; }
        public double? ApprovedAmountToday { get; set; }
        public double? ScrappedAmountToday { get; set; }
        public double? ProducedTodayMachinePieces { get; set; }
        public double? ApprovedTodayMachinePieces { get; set; }

        /// <summary>
        /// Each pace and cycle time figure has a matching Goal property, and either of the pair can
        /// be null on its own.
        /// </summary>
        public double? PaceLast1Hour { get; set; }
        public double? PaceLast1HourGoal { get; set; }
        public double? PaceLast5Min { get; set; }
        public double? PaceLast5MinGoal { get; set; }
        public string Units { get; set; }

        public double? CycleTimeCurrentOrder { get; set; }
        public double? CycleTimeCurrentOrderGoal { get; set; }
        public double? CycleTimeLastHour { get; set; }
        public double? CycleTimeLastHourGoal { get; set; }
        public double? CycleTimeCurrentShift { get; set; }
        public double? CycleTimeCurrentShiftGoal { get; set; }
        public double? CycleTimeToday { get; set; }
        public double? CycleTimeTodayGoal { get; set; }
        public double? MachineCycleTime { get; set; }
        public double? MachineCycleTimeGoal { get; set; }
        public double? SpeedCurrentOrder { get; set; }
        public double? SpeedGoal { get; set; }
        /// <summary>Productivity per hour.</summary>
        public double Productivity { get; set; }

        /// <summary>
        /// OEE and availability are each given for the order, the week and the team, plus a goal;
        /// all eight are nullable.
        /// </summary>
        public double? OEEGoal { get; set; }
        public double? OEEOrder { get; set; }
        public double? OEEWeek { get; set; }
        public double? OEETeam { get; set; }
        public double? AvailabilityGoal { get; set; }
        public double? AvailabilityOrder { get; set; }
        public double? AvailabilityWeek { get; set; }
        public double? AvailabilityTeam { get; set; }
    }
}
