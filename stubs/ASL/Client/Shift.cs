// Stand-in for the ASL service SDK: the client of shift statistics per period.
using System;
using System.Collections.Generic;
using ASL.Services.Services.OverallStatistics;
using ASL.Services.Services.Shift;

namespace ASL.Client.Shift
{
    public class ShiftHistoryStatisticsClient : ASLClientBase<List<ShiftHistoryStatistics>>
    {
        public ShiftHistoryStatisticsClient(string baseUrl, DataFilter filter, TimeSpan interval, int maxAge,
            List<OrderStatisticsField> fields, DateTime startTime) : base(baseUrl, maxAge)
        {
            Arg(filter);
            Arg("Interval", interval.TotalSeconds);
            Arg("Fields", fields);
            Arg("StartTime", startTime);
        }
    }
}
