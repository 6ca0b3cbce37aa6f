/*
 * Turns ASL shift and team history statistics into ShiftStat objects, with one extension per
 * source. Both apply the same rule for amounts: a Team_Id of zero or below takes the total
 * produced and scrapped amounts, and any positive id takes the OEE amounts. A null source gives
 * null.
 */
using ASL.Services.Services.Shift;
using BRATAFEN.BL.Common.Classes;
using BRATAFEN.BL.Common.Extensions;
using System;
using ASL.Services;
using ASL.Services.Services.OverallStatistics;
using ASL.Services.Services.OverallStatistics.TeamHistory;

namespace ASLClient.Mapper
{
    public static class ShiftStatMapper
    {
        /// <summary>
        /// Start and end times are made zoned with the time zone carried by the same record, and
        /// OEE, team name and colour are copied as given.
        /// </summary>
        public static ShiftStat Map(this ShiftHistoryStatistics aslShiftInfo)
        {
            if (aslShiftInfo != null)
            {
                return new ShiftStat
                {
                    TeamId = aslShiftInfo.Team_Id,
                    ProdPlaceId = aslShiftInfo.ProdPlace_Id,
                    StartTime = aslShiftInfo.ShiftStartTime.GetZoned(aslShiftInfo.TimeZone.GetTZ()),
                    EndTime = aslShiftInfo.ShiftEndTime.GetZoned(aslShiftInfo.TimeZone.GetTZ()),
                    OEE = aslShiftInfo.OEE,
                    ProducedAmountOEE = aslShiftInfo.Team_Id <= 0 
                        ? aslShiftInfo.TotalProducedAmount 
                        : aslShiftInfo.TotalProducedAmountOEE,
                    ScrappedAmountOEE = aslShiftInfo.Team_Id <= 0 
                        ? aslShiftInfo.TotalScrappedAmount 
                        : aslShiftInfo.TotalScrappedAmountOEE,
                    TeamName = aslShiftInfo.TeamName,
                    Color = aslShiftInfo.TeamColor
                };
            }
            return null;
        }

        /// <summary>
        /// Team records carry no shift times. A Team_Id of zero or below also gets the c_NoTeam
        /// name key instead of its own name, and a missing OEE becomes 0.
        /// </summary>
        public static ShiftStat Map(this TeamHistoryStatistics aslTeamInfo)
        {
            if (aslTeamInfo != null)
            {
                return new ShiftStat
                {
                    TeamId = aslTeamInfo.Team_Id,
                    ProdPlaceId = aslTeamInfo.ProdPlace_Id,
                    TeamName = aslTeamInfo.Team_Id <= 0 ? "c_NoTeam" : aslTeamInfo.TeamName,
                    Color = aslTeamInfo.TeamColor,
                    ProducedAmountOEE = aslTeamInfo.Team_Id <= 0 
                        ? aslTeamInfo.TotalProducedAmount 
                        : aslTeamInfo.TotalProducedAmountOEE,
                    ScrappedAmountOEE = aslTeamInfo.Team_Id <= 0 
                        ? aslTeamInfo.TotalScrappedAmount 
                        : aslTeamInfo.TotalScrappedAmountOEE,
                    OEE = aslTeamInfo.OEE ?? 0,
                    
                };
            }
            return null;
        }
    }
}
