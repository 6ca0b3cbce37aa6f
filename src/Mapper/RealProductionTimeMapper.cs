/*
 * Maps ASL production-time records from two sources, per factory division and history, into
 * RealProductionTime, converting second counts into TimeSpans, and sums several of them into one.
 * The history overloads leave machine_Id at its default, while Aggregate stamps a given machine id
 * onto its combined result.
 */
using ASL.Client.ProductionTime;
using BRATAFEN.BL.Common.Classes;
using System;
using System.Collections.Generic;
using System.Linq;
using ASL.Services.Services.ProductionTime;

namespace ASLClient.Mapper
{
    public static class RealProductionTimeMapper
    {
        /// <summary>
        /// FactoryDivisionId becomes machine_Id, and missing second counts become zero. For
        /// example, 5400 seconds of real production time gives 1 hour 30 minutes.
        /// </summary>
        public static RealProductionTime Map(FactoryDivisionProdutionTime realProdTimeASL)
        {
            if (realProdTimeASL != null)
            {
                return new RealProductionTime
                {
                    RealProdTime = TimeSpan.FromSeconds(realProdTimeASL?.RealProductionTime ?? 0),
                    ProductionTimeOutsideOrders = TimeSpan.FromSeconds(realProdTimeASL?.ProductionTimeOutsideOrders ?? 0),
                    ProductionTimeOutsideSchedule = TimeSpan.FromSeconds(realProdTimeASL?.ProductionTimeOutsideScheduledTime ?? 0),
                    machine_Id = realProdTimeASL?.FactoryDivisionId ?? 0,
                };
            }
            return null;
        }

        public static List<RealProductionTime> Map(this IEnumerable<FactoryDivisionProdutionTime> list)
        {
            if (list == null) return null;
            return list.MapList(Map);
        }

        /// <summary>
        /// Unlike the division overload, this one reads ProductionTime and sets no machine id.
        /// </summary>
        public static RealProductionTime Map(this ProductionTimeHistoryDto realProdTimeASL)
        {
            if (realProdTimeASL != null)
            {
                return new RealProductionTime
                {
                    RealProdTime = TimeSpan.FromSeconds(realProdTimeASL?.ProductionTime ?? 0),
                    ProductionTimeOutsideOrders = TimeSpan.FromSeconds(realProdTimeASL?.ProductionTimeOutsideOrders ?? 0),
                    ProductionTimeOutsideSchedule = TimeSpan.FromSeconds(realProdTimeASL?.ProductionTimeOutsideScheduledTime ?? 0),
                };
            }
            return null;
        }

        public static List<RealProductionTime> Map(IEnumerable<ProductionTimeHistoryDto> list)
        {
            if (list == null) return null;
            return list.MapList(Map);
        }

        /// <summary>
        /// Sums each duration through its total seconds and stamps the given machineId. A null or
        /// empty list gives zero durations. For example, 3600 and 1800 seconds of real time sum to
        /// 1.5 hours.
        /// </summary>
        public static RealProductionTime Aggregate(List<RealProductionTime> timesToGroup, int machineId)
        {
            return new RealProductionTime
            {
                RealProdTime = TimeSpan.FromSeconds(timesToGroup?.Sum(t => t.RealProdTime.TotalSeconds) ?? 0),
                ProductionTimeOutsideOrders = TimeSpan.FromSeconds(timesToGroup?.Sum(t => t.ProductionTimeOutsideOrders.TotalSeconds) ?? 0),
                ProductionTimeOutsideSchedule = TimeSpan.FromSeconds(timesToGroup?.Sum(t => t.ProductionTimeOutsideSchedule.TotalSeconds) ?? 0),
                machine_Id = machineId,
            };
        }
    }
}
