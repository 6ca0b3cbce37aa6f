using NodaTime;

namespace BRATAFEN.BL.Common.Classes
{
    /// <summary>
    /// Which downtime occasions to list: place, station, time range, duration limits and order
    /// custom field values.
    /// </summary>
    public class DTOFilter
    {
        public int MaxCount { get; set; }
        public int? OSId { get; set; }
        public int PPId { get; set; }
        public ZonedDateTime? DtFrom { get; set; }
        public ZonedDateTime? DtTo { get; set; }
        public bool ExcludeShortStops { get; set; }
        /// <summary>Only downtimes longer than this many seconds.</summary>
        public int? LongerThan { get; set; }
        /// <summary>Only downtimes shorter than this many seconds.</summary>
        public int? ShorterThan { get; set; }
        public string CS1 { get; set; }
        public string CS2 { get; set; }
        public string CS3 { get; set; }
        public string CS4 { get; set; }
        public string CS5 { get; set; }
        public string CS6 { get; set; }
    }
}
