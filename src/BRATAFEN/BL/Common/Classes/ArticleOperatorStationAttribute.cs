/*
 * Carries one article's settings for one operator station as plain properties: each object pairs
 * one Article_Id with one OperatorStation_Id. GoalCycleTime and ChangeoverTime are TimeSpans, so
 * their unit travels with the type rather than with the number.
 */
using System;
using System.Collections.Generic;

namespace BRATAFEN.BL.Common.Classes
{
    /// <summary>
    /// The settings of an article on one operator station.
    /// </summary>
    public class ArticleOperatorStationAttribute
    {
        public int Article_Id { get; set; }
        public int OperatorStation_Id { get; set; }
        public string OperatorStationName { get; set; }
        public string Notes { get; set; }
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
    }
}
