// Stand-in for the ASL service SDK: the dates a named period covers on a production place.
using System;

namespace ASL.Services.Services.PeriodDates
{
    /// <summary>Start and end of a period on a place, in the place's time zone; Duration in seconds.</summary>
    public class PeriodDatesDTO
    {
        public int ProdPlace_Id { get; set; }
        public long? PeriodKeyId { get; set; }
        public DateTime? FromDate { get; set; }
        public DateTime? ToDate { get; set; }
        public double Duration { get; set; }
        public string TimeZone { get; set; }
    }
}
