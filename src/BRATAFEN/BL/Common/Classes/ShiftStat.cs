using NodaTime;

namespace BRATAFEN.BL.Common.Classes
{
    /// <summary>
    /// OEE and amounts of a shift or a team on a production place. Team statistics have no shift
    /// times, so StartTime and EndTime keep their defaults there.
    /// </summary>
    public class ShiftStat
    {
        public int TeamId { get; set; }
        public string TeamName { get; set; }
        public string Color { get; set; }
        public int ProdPlaceId { get; set; }
        public ZonedDateTime StartTime { get; set; }
        public ZonedDateTime EndTime { get; set; }
        public double OEE { get; set; }
        public double? ProducedAmountOEE { get; set; }
        public double? ScrappedAmountOEE { get; set; }
    }
}
