using System;
using System.Collections.Generic;

namespace BRATAFEN.BL.Common.Classes
{
    /// <summary>
    /// Changeovers of a product on a machine, per type, with their totals in minutes.
    /// </summary>
    public class ProductChangeoverStat
    {
        public int Machine_Id { get; set; }
        public string Product { get; set; }
        public TimeSpan Goal { get; set; }
        public TimeSpan AccumulatedGoal { get; set; }
        public List<ProductChangeover> Changeovers { get; set; }
        public decimal Count { get; set; }
        public double TotalMin { get; set; }
        public double AverageMin { get; set; }
        public double ShortestMin { get; set; }
        public double LongestMin { get; set; }
    }
}
