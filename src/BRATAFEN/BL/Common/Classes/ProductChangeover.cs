using System;

namespace BRATAFEN.BL.Common.Classes
{
    /// <summary>
    /// Changeovers of one type for a product on a machine: their count, durations and goal. The
    /// ...Min properties give the durations in minutes.
    /// </summary>
    public class ProductChangeover
    {
        public int Id { get; set; }
        public string Type { get; set; }
        public int MachineId { get; set; }
        public string ProductNumber { get; set; }
        public decimal Count { get; set; }
        public TimeSpan Total { get; set; }
        public TimeSpan Average { get; set; }
        public TimeSpan Shortest { get; set; }
        public TimeSpan Longest { get; set; }
        public TimeSpan Goal { get; set; }
        public TimeSpan AccumulatedGoal { get; set; }

        public double TotalMin => Total.TotalMinutes;
        public double AverageMin => Average.TotalMinutes;
        public double ShortestMin => Shortest.TotalMinutes;
        public double LongestMin => Longest.TotalMinutes;
        public double GoalMin => Goal.TotalMinutes;
        public double AccumulatedGoalMin => AccumulatedGoal.TotalMinutes;
    }
}
