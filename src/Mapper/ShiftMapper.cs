/*
 * Builds Shift objects from team calendar events, turning start and end into zoned times through
 * the event's own time zone. It can also reduce several shifts to one, either from shifts or
 * directly from events.
 */
using ASL.Services.Services.TeamInfo;
using BRATAFEN.BL.Common.Classes;
using BRATAFEN.BL.Common.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;


namespace ASLClient.Mapper
{
    public static class ShiftMapper
    {
        public static Shift Map(TeamCalendarEventDTO team)
        {
            if (team == null) return null;

            // Both times are required; the message string is passed as the exception's parameter
            // name.
            if (!team.StartTime.HasValue || !team.EndTime.HasValue) throw new ArgumentNullException("Start or end of TeamCalendarEventDTO is null");

            return new Shift()
            {
                ProdPlaceId = team.ProdPlace_Id,
                StartTime = DateTimeExtension.GetZoned(team.StartTime.Value, DateTimeExtension.GetTZ(team.TimeZone)),
                EndTime = DateTimeExtension.GetZoned(team.EndTime.Value, DateTimeExtension.GetTZ(team.TimeZone)),
                TeamId = team.Team_Id,
                TeamName = team.TeamName,
                Color = team.Color,
                Duration = team.Duration
            };
        }

        public static List<Shift> Map(IEnumerable<TeamCalendarEventDTO> team)
        {
            // A null sequence gives an empty list, and any event without a start or end time
            // throws.
            return team?.Select(Map).ToList() ?? new List<Shift>();
        }


        /// <summary>
        /// A null input gives null, and zero or one shift returns FirstOrDefault, which is null
        /// when the input is empty. With two or more shifts, the earliest is copied whole, so the
        /// others' end times and durations do not change the result.
        /// </summary>
        public static Shift Aggregate(IEnumerable<Shift> teams)
        {
            if (teams == null) return null;

            if (teams.Count() < 2) return teams.FirstOrDefault();

            // Shifts are ordered by StartTime.ToDateTimeUnspecified(), and OrderBy is stable, so
            // shifts with equal start times keep their input order.
            var firstTeam = teams.OrderBy(t => t.StartTime.ToDateTimeUnspecified()).First();
            return new Shift()
            {
                ProdPlaceId = firstTeam.ProdPlaceId,
                StartTime = firstTeam.StartTime,
                EndTime = firstTeam.EndTime,
                TeamId = firstTeam.TeamId,
                TeamName = firstTeam.TeamName,
                Color = firstTeam.Color,
                Duration = firstTeam.Duration
            };
        }

        /// <summary>
        /// A null event sequence maps to an empty list, so this returns null for null input.
        /// </summary>
        public static Shift Aggregate(IEnumerable<TeamCalendarEventDTO> teams) { return Aggregate(Map(teams)); }
    }
}
