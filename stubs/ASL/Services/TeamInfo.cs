// Stand-in for the ASL service SDK: the teams working on production places.
using System;

namespace ASL.Services.Services.TeamInfo
{
    /// <summary>The team currently working on a place.</summary>
    public class TeamInfoDTO
    {
        public string TeamName { get; set; }
    }

    /// <summary>A team's shift on a place from the team calendar; Duration in seconds.</summary>
    public class TeamCalendarEventDTO
    {
        public int ProdPlace_Id { get; set; }
        public int Team_Id { get; set; }
        public string TeamName { get; set; }
        public string Color { get; set; }
        public DateTime? StartTime { get; set; }
        public DateTime? EndTime { get; set; }
        public double Duration { get; set; }
        public string TimeZone { get; set; }
    }
}
