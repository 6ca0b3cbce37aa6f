using System.Collections.Generic;

namespace BRATAFEN.BL.Common.Classes
{
    /// <summary>
    /// Machine overview of a production place for a period.
    /// </summary>
    public class MOData
    {
        public Oee OEE { get; set; }
        public Amount Amounts { get; set; }
        public PeriodDates Periods { get; set; }
        public Shift Team { get; set; }
        public List<DowntimeTypeStat> Dttypes { get; set; }
        /// <summary>Total downtime of the selected loss types in minutes.</summary>
        public double DtosDuration { get; set; }
    }
}
