/*
 * Describes one batch of an order on an operator station as plain properties. StartTime is a
 * required ZonedDateTime, while EndTime and both planned times are nullable, so a batch can be
 * held without an end time.
 */
using NodaTime;

namespace BRATAFEN.BL.Common.Classes
{
    /// <summary>
    /// A batch of an order run on an operator station, times in the station's time zone.
    /// </summary>
    public class OrderBatch
    {
        public long OrderBatchId { get; set; }
        public string OrderBatchNumber { get; set; }
        public long OrderId { get; set; }
        public string OrderNumber { get; set; }
        public string ReferenceNumber { get; set; }
        public int OperatorStationId { get; set; }
        public string OperatorStationName { get; set; }
        public string ProdplaceName { get; set; }
        /// <summary>
        /// Only CS1 to CS4 exist in this class.
        /// </summary>
        public string CS1 { get; set; }
        public string CS2 { get; set; }
        public string CS3 { get; set; }
        public string CS4 { get; set; }
        public ZonedDateTime StartTime { get; set; }
        public ZonedDateTime? EndTime { get; set; }
        public ZonedDateTime? StartTimePlanned { get; set; }
        public ZonedDateTime? EndTimePlanned { get; set; }
        public string MaterialInputs { get; set; }
        public double NumberOfPersons { get; set; }
        public double PlannedAmount { get; set; }
        /// <summary>
        /// Produced and scrapped amounts are decimal, while the planned, approved and OEE amounts
        /// are double or double?. Mixing them needs a cast: (double)ProducedAmount -
        /// ScrappedAmountOee gives a double? that is null whenever ScrappedAmountOee is null.
        /// </summary>
        public decimal ProducedAmount { get; set; }
        public decimal ScrappedAmount { get; set; }
        public double? ApprovedAmount { get; set; }
        public double? ProducedAmountOee { get; set; }
        public double? ScrappedAmountOee { get; set; }
        public double? ApprovedAmountOee { get; set; }
        public double? AmountPerPulseStart { get; set; }
        public double? AmountPerUnit { get; set; }
        public double? AmountPerScrapFactor { get; set; }
        public double Weight { get; set; }
        public int? UserId { get; set; }
        public string UserName { get; set; }
        public int? ExportStatus { get; set; }
        public int? Pallet_Id { get; set; }
        /// <summary>
        /// Active and Completed are bool?, so each has an unset state besides true and false, and
        /// nothing here stops both from being true.
        /// </summary>
        public bool? Active { get; set; }
        public bool? Completed { get; set; }
    }
}
