/*
 * Converts ASL change-over records into ChangeOverTime values and combines several into one. Each
 * single-record Map funnels into one of the two primitive overloads, which read the change-over
 * time as seconds and turn a missing average into zero; Aggregate rebuilds one value from a group
 * of already-mapped ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ASL.Client.ChangeOver;
using ASL.Services.Services.ChangeOver;
using ASLClient.Mapper;

namespace BRATAFEN.BL.Common.Classes
{
    public static class ChangeOverTimeMapper
    {
        public static ChangeOverTime Map(long changeOverTime, float? averageChangeOverTime, int count, int machineId)
        {
            return new ChangeOverTime
            {
                ChangeOverSpan = TimeSpan.FromSeconds(changeOverTime),
                AverageChangeOverTime = TimeSpan.FromSeconds(averageChangeOverTime ?? 0),
                Count = count,
                MachineId = machineId
            };
        }
        public static ChangeOverTime Map(long changeOverTime, TimeSpan? averageChangeOverTime, int count, int machineId)
        {
            return new ChangeOverTime
            {
                ChangeOverSpan = TimeSpan.FromSeconds(changeOverTime),
                AverageChangeOverTime = averageChangeOverTime ?? TimeSpan.Zero,
                Count = count,
                MachineId = machineId
            };
        }

        /// <summary>
        /// A null record maps to zeros throughout; FactoryDivisionId becomes the MachineId.
        /// </summary>
        public static ChangeOverTime Map(FactoryDivisionChangeOverTime asl)
        {
            return ChangeOverTimeMapper.Map(
                    asl?.ChangeOverTime ?? 0,
                    asl?.AverageChangeOverTime,
                    asl?.Count ?? 0,
                    asl?.FactoryDivisionId ?? 0);
        }

        public static List<ChangeOverTime> Map(IEnumerable<ChangeOverTimeDTO> list)
        {
            return list.MapList(Map);
        }

        public static List<ChangeOverTime> Map(this IEnumerable<FactoryDivisionChangeOverTime> list)
        {
            return list.MapList(Map);
        }

        /// <summary>
        /// Same for DTO rows, where ProdPlace_Id becomes the MachineId.
        /// </summary>
        public static ChangeOverTime Map(ChangeOverTimeDTO asl)
        {
            return ChangeOverTimeMapper.Map(
                    asl?.ChangeOverTime ?? 0,
                    asl?.AverageChangeOverTime,
                    asl?.Count ?? 0,
                    asl?.ProdPlace_Id ?? 0);
        }

        /// <summary>
        /// A null or empty group gives all zeros with the given machineId. Spans are summed in
        /// seconds and truncated by the long cast, counts are summed, and the average is a plain
        /// mean of per-entry averages, not weighted by Count: averages of 60 s and 30 s with counts
        /// 3 and 1 give 45 s rather than 52.5 s.
        /// </summary>
        public static ChangeOverTime Aggregate(IEnumerable<ChangeOverTime> changeOversToGroup, int machineId)
        {
            return Map(
                (long)(changeOversToGroup?.Count() > 0 ? changeOversToGroup.Sum(c => c.ChangeOverSpan.TotalSeconds) : 0),
                (float)(changeOversToGroup?.Count() > 0 ? changeOversToGroup.Average(c => c.AverageChangeOverTime.TotalSeconds) : 0),
                changeOversToGroup?.Count() > 0 ? changeOversToGroup.Sum(c => c.Count) : 0,
                machineId);
        }
    }
}
