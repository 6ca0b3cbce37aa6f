using NodaTime;

namespace BRATAFEN.BL.Common.Classes
{
    /// <summary>
    /// A downtime occasion of a production place, zoned in the place's time zone.
    /// </summary>
    public class Dto
    {
        public int ProdplaceId { get; set; }
        public ZonedDateTime BeginTime { get; set; }
        /// <summary>Null while the downtime is still open.</summary>
        public ZonedDateTime? EndTime { get; set; }
        public string LossTypeLocalized { get; set; }
        public string DTTypeName { get; set; }
        public string DTTypeNameLocalized { get; set; }
        public string DTTypeGroupName { get; set; }
        public string DTTypeGroupNameLocalized { get; set; }
        /// <summary>Length of the downtime in seconds.</summary>
        public double DowntimeTime { get; set; }
        public string Color { get; set; }
        public string Notes { get; set; }
    }
}
