// Stand-in for the ASL service SDK: estimated order end time DTOs.
using System;

namespace ASL.Services.Services.OrderEndTime
{
    /// <summary>End time of a place's order as estimated at its start; a local time of TimeZone.</summary>
    public class OrderEndTimeDTO
    {
        public int ProdPlace_Id { get; set; }
        public long? PeriodKeyId { get; set; }
        public DateTime? CalculatedEndTime { get; set; }
        public string TimeZone { get; set; }
    }

    /// <summary>End time of a place's order as estimated now; a local time of TimeZone.</summary>
    public class OrderEndTimeEstimatedNow
    {
        public int ProdPlace_Id { get; set; }
        public long? PeriodKeyId { get; set; }
        public DateTime? CalculatedEndTime { get; set; }
        public string TimeZone { get; set; }
    }
}
