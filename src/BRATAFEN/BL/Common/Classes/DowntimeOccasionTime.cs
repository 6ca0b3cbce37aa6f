/*
 * Holds one machine's downtime and production durations as TimeSpans with no logic. Each span is
 * set on its own, so nothing here keeps TotalTimeSpan equal to any sum of the others.
 */
using System;

namespace BRATAFEN.BL.Common.Classes
{
    /// <summary>
    /// Downtime and production times of a machine.
    /// </summary>
    public class DowntimeOccasionTime
    {
        public int Machine_Id { get; set; }
        public TimeSpan DTOTimeSpan { get; set; }
        public TimeSpan TotalTimeSpan { get; set; }
        public TimeSpan NotPlannedProdTimeDTOTimeSpan { get; set; }
        public TimeSpan PlannedProductionTimeSpan { get; set; }
        public TimeSpan ProductionTimeSpan { get; set; }
    }
}
