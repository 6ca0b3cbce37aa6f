using NodaTime;

namespace BRATAFEN.BL.Common.Classes
{
    /// <summary>
    /// A team's shift on a production place, zoned in the place's time zone.
    /// </summary>
    public class Shift
    {
        public int ProdPlaceId { get; set; }
        public ZonedDateTime StartTime { get; set; }
        public ZonedDateTime EndTime { get; set; }
        public int TeamId { get; set; }
        public string TeamName { get; set; }
        public string Color { get; set; }
        public double Duration { get; set; }
    }
}
