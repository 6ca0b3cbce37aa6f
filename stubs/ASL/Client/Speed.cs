// Stand-in for the ASL service SDK: speed history records and the client of speed with goal of
// factory divisions.
using System;
using System.Collections.Generic;
using ASL.Abstract.Entities;
using ASL.Services.Services.Speed;

namespace ASL.Client.Speed
{
    /// <summary>Speed with goal of a place in one period of a history query; times in seconds.</summary>
    public class SpeedWithGoalHistoryDto
    {
        public DateTime PeriodStart { get; set; }
        public DateTime PeriodEnd { get; set; }
        public int ProdPlace_Id { get; set; }
        public int? SpeedInSeconds { get; set; }
        public int? SpeedInUnits { get; set; }
        public int? CycleTime { get; set; }
        public int? SpeedGoalInSeconds { get; set; }
        public int? SpeedGoalInUnits { get; set; }
        public int? GoalCycleTime { get; set; }
        public double AvailTime { get; set; }
        public float TotalProducedAmount { get; set; }
        public double TimeCoef { get; set; }
        public string TimeLabel { get; set; }
        public string Units { get; set; }
    }

    public class FactoryDivisionSpeedWithGoalClient : ASLClientBase<List<FactoryDivisionSpeedWithGoal>>
    {
        public FactoryDivisionSpeedWithGoalClient(string baseUrl, DataFilter filter, FactoryDivision division, int maxAge) : base(baseUrl, maxAge)
        {
            Arg(filter);
            Arg("FactoryDivision", division);
        }
    }
}
