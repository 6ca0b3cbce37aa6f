// Stand-in for the ASL service SDK: operator task history DTOs and the period grouping of history queries.
using System;
using System.Globalization;
using ASL.Client;
using System.Collections.Generic;
using ASL.Services.Services.OperatorTask.SubTask;

namespace ASL.Services.Services.OperatorTask.SubTask
{
    /// <summary>One step of an operator task with its result and tolerance.</summary>
    public class SubTaskDto
    {
        public string Name { get; set; }
        public int SequenceNumber { get; set; }
        public string ResultName { get; set; }
        public string ResultType { get; set; }
        public string Result { get; set; }
        public double? ToleranceMin { get; set; }
        public double? ToleranceMax { get; set; }
        public bool WithinTolerance { get; set; }
    }
}

namespace ASL.Services.Services.OperatorTask.TaskHistory
{
    /// <summary>One run of an operator task on a place, with its steps.</summary>
    public class TaskDto
    {
        public long TaskHistory_Id { get; set; }
        public int Task_Id { get; set; }
        public int ProdPlace_Id { get; set; }
        public string Name { get; set; }
        public string ScheduleType { get; set; }
        public string Status { get; set; }
        public DateTime? EstimatedEndTime { get; set; }
        public DateTime? EndTime { get; set; }
        public string OrderNumber { get; set; }
        public string ProductNumber { get; set; }
        public List<SubTaskDto> SubTasks { get; set; }
    }

    /// <summary>Length unit of the periods a history query groups by; All makes one period of the whole range.</summary>
    public enum PeriodType
    {
        Minute,
        Hour,
        Day,
        Week,
        Month,
        All
    }

    /// <summary>How a history query splits its range: Count periods of Type each, starting at Start.</summary>
    public class PeriodGrouping
    {
        public PeriodGrouping(PeriodType type, DateTime start, DayOfWeek firstDayOfWeek, int count)
        {
            Type = type;
            Start = start;
            FirstDayOfWeek = firstDayOfWeek;
            Count = count;
        }

        public PeriodType Type { get; }
        public DateTime Start { get; }
        public DayOfWeek FirstDayOfWeek { get; }
        public int Count { get; }

        /// <summary>E.g. "Week;1;2024-05-13T06:00:00;Monday".</summary>
        public override string ToString() =>
            Type + ";" + Count + ";" + Start.ToString(ASLPeriodFactory.DateFormat, CultureInfo.InvariantCulture) + ";" + FirstDayOfWeek;
    }
}
