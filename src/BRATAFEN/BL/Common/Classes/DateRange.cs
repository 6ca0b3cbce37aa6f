using System;

namespace BRATAFEN.BL.Common.Classes
{
    /// <summary>
    /// A time range from FromDate to ToDate.
    /// </summary>
    public class DateRange
    {
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
    }
}
