// Stand-in for the ASL service SDK: log book note DTO, and the client of order history statistics.
using System;
using System.Collections.Generic;
using ASL.Services.Services.OperatorTask.TaskHistory;
using ASL.Services.Services.OverallStatistics;

namespace ASL.Services.Services.LogBookNote
{
    /// <summary>A log book note with whom it is for and whether it was read (IsRead 1).</summary>
    public class LogBookNoteStatus
    {
        public int Id { get; set; }
        public DateTime? CreationDate { get; set; }
        public string Text { get; set; }
        public string Signature { get; set; }
        public int? IsRead { get; set; }
        public List<string> TargetTeams { get; set; }
        public List<string> TargetProdplaces { get; set; }
        public List<string> SelectionProdplaces { get; set; }
    }
}

namespace ASL.Client
{
    /// <summary>Order statistics per place, in periods of a fixed length or of a grouping.</summary>
    public class OrderHistoryStatisticsClient : ASLClientBase<List<OrderHistoryStatistics>>
    {
        public OrderHistoryStatisticsClient(string baseUrl, DataFilter filter, TimeSpan interval, List<OrderStatisticsField> fields,
            DateTime start, int maxAge)
            : base(baseUrl, maxAge)
        {
            Arg(filter);
            Arg("Interval", interval.TotalSeconds);
            Arg("Fields", fields);
            Arg("Start", start);
        }

        public OrderHistoryStatisticsClient(string baseUrl, DataFilter filter, PeriodGrouping grouping, List<OrderStatisticsField> fields,
            int maxAge)
            : base(baseUrl, maxAge)
        {
            Arg(filter);
            Arg("Grouping", grouping);
            Arg("Fields", fields);
        }
    }
}
