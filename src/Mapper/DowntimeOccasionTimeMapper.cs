/*
 * Builds DowntimeOccasionTime values from DTOs whose durations are plain second counts, and sums
 * several such values into one for a given machine.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ASL.Services.Services.DowntimeOccasion;
using BRATAFEN.BL.Common.Classes;

namespace ASLClient.Mapper
{
    public static class DowntimeOccasionTimeMapper
    {

        /// <summary>
        /// Each second count becomes a TimeSpan. ProductionTimeSpan is derived as planned plus
        /// not-planned production time, so 3600 + 600 seconds gives 1 hour 10 minutes. A null DTO
        /// gives null.
        /// </summary>
        public static DowntimeOccasionTime Map(DowntimeOccasionTimeDTO dtoData)
        {
            if (dtoData != null)
                return new DowntimeOccasionTime
                {
                    DTOTimeSpan = TimeSpan.FromSeconds(dtoData.DTOTime),
                    TotalTimeSpan = TimeSpan.FromSeconds(dtoData.TotalTime),
                    NotPlannedProdTimeDTOTimeSpan = TimeSpan.FromSeconds(dtoData.NotPlannedProdTimeDTOTime),
                    PlannedProductionTimeSpan = TimeSpan.FromSeconds(dtoData.PlannedProductionTime),
                    ProductionTimeSpan = TimeSpan.FromSeconds(dtoData.PlannedProductionTime + dtoData.NotPlannedProdTimeDTOTime),
                    Machine_Id = dtoData.ProdPlace_Id
                };
            return null;
        }

        /// <summary>
        /// Adds up each of the five spans across the list by total seconds and stamps the result
        /// with the machineId argument, not any element's own Machine_Id. An empty list gives
        /// all-zero spans, and a null list gives null.
        /// </summary>
        public static DowntimeOccasionTime Aggregate(List<DowntimeOccasionTime> timesToGroup, int machineId)
        {
            if (timesToGroup != null)
                return new DowntimeOccasionTime
                {
                    DTOTimeSpan = TimeSpan.FromSeconds(timesToGroup?.Sum(t => t.DTOTimeSpan.TotalSeconds) ?? 0),
                    TotalTimeSpan = TimeSpan.FromSeconds(timesToGroup?.Sum(t => t.TotalTimeSpan.TotalSeconds) ?? 0),
                    NotPlannedProdTimeDTOTimeSpan = TimeSpan.FromSeconds(timesToGroup?.Sum(t => t.NotPlannedProdTimeDTOTimeSpan.TotalSeconds) ?? 0),
                    PlannedProductionTimeSpan = TimeSpan.FromSeconds(timesToGroup?.Sum(t => t.PlannedProductionTimeSpan.TotalSeconds) ?? 0),
                    ProductionTimeSpan = TimeSpan.FromSeconds(timesToGroup?.Sum(t => t.ProductionTimeSpan.TotalSeconds) ?? 0),
                    Machine_Id = machineId
                };
            return null;
        }
    }
}
