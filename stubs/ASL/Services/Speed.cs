// Stand-in for the ASL service SDK: speed and cycle time figures, with and without goals, and the
// client of their history.
using System.Collections.Generic;
using ASL.Client.Speed;
using ASL.Services.Services.OperatorTask.TaskHistory;

namespace ASL.Services.Services.Speed
{
    /// <summary>Speed of a place; times in seconds, Speed in Units per time unit (TimeLabel, TimeCoef).</summary>
    public class SpeedDTO
    {
        public int ProdPlace_Id { get; set; }
        public long? PeriodKeyId { get; set; }
        public double Speed { get; set; }
        public double SpeedInSeconds { get; set; }
        public double CycleTime { get; set; }
        public double? MachineCycleTime { get; set; }
        public double AvailTime { get; set; }
        public double TotalProducedAmount { get; set; }
        public double TimeCoef { get; set; }
        public string TimeLabel { get; set; }
        public string Units { get; set; }
    }

    /// <summary>Speed of a place with its goal; times in seconds.</summary>
    public class SpeedWithGoalDTO
    {
        public int ProdPlace_Id { get; set; }
        public double Speed { get; set; }
        public int SpeedGoal { get; set; }
        public double SpeedInSeconds { get; set; }
        public double SpeedGoalInSeconds { get; set; }
        public double CycleTime { get; set; }
        public double CycleTimeGoal { get; set; }
        public double AvailTime { get; set; }
        public double TotalProducedAmount { get; set; }
        public double TimeCoef { get; set; }
        public string TimeLabel { get; set; }
        public string Units { get; set; }
    }

    /// <summary>Speed with goal of one division (place, station, department or site); times in seconds.</summary>
    public class FactoryDivisionSpeedWithGoal
    {
        public int FactoryDivisionId { get; set; }
        public double Speed { get; set; }
        public int SpeedGoal { get; set; }
        public double SpeedInSeconds { get; set; }
        public double SpeedGoalInSeconds { get; set; }
        public double CycleTime { get; set; }
        public double CycleTimeGoal { get; set; }
        public double AvailTime { get; set; }
        public double TotalProducedAmount { get; set; }
        public double TimeCoef { get; set; }
        public string TimeLabel { get; set; }
        public string Units { get; set; }
    }
}

namespace ASL.Client
{
    public class SpeedWithGoalHistoryClient : ASLClientBase<List<SpeedWithGoalHistoryDto>>
    {
        public SpeedWithGoalHistoryClient(string baseUrl, DataFilter filter, PeriodGrouping grouping, int maxAge) : base(baseUrl, maxAge)
        {
            Arg(filter);
            Arg("Grouping", grouping);
        }
    }
}
