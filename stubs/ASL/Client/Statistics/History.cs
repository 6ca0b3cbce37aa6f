// Stand-in for the ASL service SDK: the client of team statistics per period.
using System;
using System.Collections.Generic;
using ASL.Services.Services.OverallStatistics;
using ASL.Services.Services.OverallStatistics.TeamHistory;

namespace ASL.Client.Statistics.History
{
    public class TeamHistoryStatisticsClient : ASLClientBase<List<TeamHistoryStatistics>>
    {
        public TeamHistoryStatisticsClient(string baseUrl, DataFilter filter, TimeSpan interval, int maxAge,
            List<OrderStatisticsField> fields, DateTime startTime, bool withTitle) : base(baseUrl, maxAge)
        {
            Arg(filter);
            Arg("Interval", interval.TotalSeconds);
            Arg("Fields", fields);
            Arg("StartTime", startTime);
            Arg("WithTitle", withTitle);
        }
    }
}
