/*
 * Data holder for one listed downtime occasion, carrying NodaTime zoned begin and end times, its
 * loss and type names, color, notes and six order attribute values.
 */
using NodaTime;

namespace BRATAFEN.BL.Common.Classes
{
    /// <summary>
    /// A downtime occasion with its type names and the order attribute fields of its time.
    /// </summary>
    public class DtoWithCS
    {
        public int ProdplaceId { get; set; }
        public int ProdPlace_Id { get; set; }
        /// <summary>
        /// ZonedDateTime keeps the zone and offset with the instant, so times can be shown in the
        /// place's own local time.
        /// </summary>
        public ZonedDateTime BeginTime { get; set; }
        public ZonedDateTime? EndTime { get; set; }
        /// <summary>
        /// Nullable here, unlike Dto.DowntimeTime, so a row may arrive without a length.
        /// </summary>
        public double? DowntimeTime { get; set; }
        public string LossTypeLocalized { get; set; }
        public string DTTypeName { get; set; }
        public string DTTypeNameLocalized { get; set; }
        public string DTTypeGroupName { get; set; }
        public string DTTypeGroupNameLocalized { get; set; }
        public string Color { get; set; }
        public string Notes { get; set; }
        public string CS1 { get; set; }
        public string CS2 { get; set; }
        public string CS3 { get; set; }
        public string CS4 { get; set; }
        public string CS5 { get; set; }
        public string CS6 { get; set; }
        public int? Flag { get; set; }
        public bool Manual { get; set; }
    }
}
