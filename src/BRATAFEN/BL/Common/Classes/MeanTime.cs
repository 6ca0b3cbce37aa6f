/*
 * Holds one machine's mean-time figures with no logic. MTBF, MOTBF, MTTR and ChangeOver are
 * TimeSpans that default to zero, while MCBF, MPABF, MTBD and MTTA are nullable doubles with no
 * unit attached that can be null.
 */
using System;

namespace BRATAFEN.BL.Common.Classes
{
    /// <summary>
    /// Mean times between and to repair failures of a machine, with its availability.
    /// </summary>
    public class MeanTime
    {
        public int machine_Id { get; set; }
        public TimeSpan ShedTime { get; set; }
        public TimeSpan PlanProdTime { get; set; }
        public TimeSpan ProdTime { get; set; }
        public double? Availability { get; set; }
        public double? AvailabilityGoal { get; set; }
        public double? TechnicalAvailability { get; set; }
        public double? TechnicalAvailabilityGoal { get; set; }
        public double? MCBF { get; set; }
        public TimeSpan MTBF { get; set; }
        public TimeSpan MOTBF { get; set; }
        public TimeSpan MTTR { get; set; }
        public double? MPABF { get; set; }
        public double? MTBD { get; set; }
        public double? MTTA { get; set; }
        public TimeSpan ChangeOver { get; set; }
    }
}
