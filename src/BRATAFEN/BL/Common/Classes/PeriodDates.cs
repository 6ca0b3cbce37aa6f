using NodaTime;

namespace BRATAFEN.BL.Common.Classes
{
    /// <summary>
    /// Start and end of a period on a production place, zoned in the period's time zone.
    /// </summary>
    public class PeriodDates
    {
        public int ProdPlaceId { get; set; }
        public ZonedDateTime FromDate { get; set; }
        public ZonedDateTime ToDate { get; set; }
        /// <summary>Length of the period as the service gives it.</summary>
        public double Duration { get; set; }
    }
}
