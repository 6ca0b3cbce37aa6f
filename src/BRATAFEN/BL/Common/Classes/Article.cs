using System;
using System.Collections.Generic;

namespace BRATAFEN.BL.Common.Classes
{
    /// <summary>
    /// An article with its default settings and its settings per operator station.
    /// </summary>
    public class Article
    {
        public int Id { get; set; }
        public string Number { get; set; }
        public string Description { get; set; }
        public string Notes { get; set; }
        public int Sort { get; set; }
        public DateTime? Updated { get; set; }
        public bool notActive { get; set; }
        public TimeSpan GoalCycleTime { get; set; }
        public TimeSpan ChangeoverTime { get; set; }
        public int NumberOfPersons { get; set; }
        public double AmountPerPulseStart { get; set; }
        public double AmountPerPulseEnd { get; set; }
        public double ScrappedAmountPerPulse { get; set; }
        public string ScrappedAmountUnitName { get; set; }
        public double MaterialCostPerUnit { get; set; }
        public int DistributionFactor { get; set; }
        /// <summary>Order attribute values keyed from 1.</summary>
        public Dictionary<int, string> CS { get; set; }
        public ArticleDocument Document { get; set; }
        /// <summary>Settings per operator station; null for an article read as overridden.</summary>
        public List<ArticleOperatorStationAttribute> OSesAttributes { get; set; }
    }
}
