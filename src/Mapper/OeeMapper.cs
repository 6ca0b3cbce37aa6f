/*
 * Converts OEE figures from three source shapes into the common Oee class: a per-place DTO, a
 * factory division record and a detailed history DTO. It can also merge a list of Oee objects into
 * a single one. Source durations arrive as seconds and become TimeSpan values, while ratios, goals
 * and amounts are copied as they are. The list overloads pass each element to the matching
 * single-item mapper through MapList and return null for a null sequence. Aggregate only accepts
 * Oee objects, so callers map their source data first and then aggregate the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ASL.Services.Services.OEE;
using ASL.Client.Oee;
using BRATAFEN.BL.Common.Extensions;
using Oee = BRATAFEN.BL.Common.Classes.Oee;

namespace ASLClient.Mapper
{
    /// <summary>
    /// The alias at the top pins the name Oee to the class, since a namespace ending in Oee is
    /// imported as well. Every method here is static and shares no state, so calls can be made in
    /// any order.
    /// </summary>
    public static class OeeMapper
    {
        /// <summary>
        /// Maps a per-place DTO field by field. A null input gives null rather than an exception.
        /// This is a plain static call, not an extension, so the list overload can pass it as a
        /// method group.
        /// </summary>
        public static Oee Map(OEEDTO oeeData)
        {
            if (oeeData != null)
            {
                // Each *Span property is built with TimeSpan.FromSeconds from a seconds count. For
                // example, PlanTime 5400 becomes a PlanProdTimeSpan of 1 h 30 min. Utilization and
                // IEE are widened to double? so that a missing value stays null and is not read as
                // zero.
                return new Oee
                {
                    ProdPlace_Id = oeeData.ProdPlace_Id,
                    PeriodKeyId = oeeData.PeriodKeyId,
                    PlanProdTimeSpan = TimeSpan.FromSeconds(oeeData.PlanTime),
                    TotalTimeSpan = TimeSpan.FromSeconds(oeeData.TotalTime),
                    AvailTimeSpan = TimeSpan.FromSeconds(oeeData.AvailTime),
                    SchedTimeSpan = TimeSpan.FromSeconds(oeeData.ShedTime),
                    TEEP = oeeData.TEEP,
                    Loading = oeeData.Loading,
                    Utilization = oeeData.Utilization.HasValue ? (double?)oeeData.Utilization.Value : null,
                    QualityGoal = oeeData.QualityGoal,
                    PerformanceGoal = oeeData.PerformanceGoal,
                    AvailabilityGoal = oeeData.AvailabilityGoal,
                    OEEGoal = oeeData.OEEGoal,
                    Quality_capped = oeeData.Quality_capped,
                    Quality = oeeData.Quality,
                    Performance_capped = oeeData.Performance_capped,
                    Performance = oeeData.Performance,
                    Availability_capped = oeeData.Availability_capped,
                    Availability = oeeData.Availability,
                    OEE_capped = oeeData.OEE_capped,
                    OEE = oeeData.OEE,
                    IEE = oeeData.IEE.HasValue ? (double?)oeeData.IEE.Value : null,
                    TotalScrappedAmount = oeeData.TotalScrappedAmount,
                    TotalProducedAmount = oeeData.TotalProducedAmount,
                    ProductionTimeWithinOrdersSpan = TimeSpan.FromSeconds(oeeData.ProductionTimeWithinOrders),
                    ProductionTimeAfterSystemLossSpan = TimeSpan.FromSeconds(oeeData.ProductionTimeAfterSystemLoss),
                    ProductionTimeOutsideOrdersSpan = TimeSpan.FromSeconds(oeeData.ProductionTimeOutsideOrders),
                    EstimProdTimeSpan = TimeSpan.FromSeconds(oeeData.EstimProdTime),
                    PlannedDowntimeSpan = TimeSpan.FromSeconds(oeeData.PlannedDowntime),
                    AvailabilityLossSpan = TimeSpan.FromSeconds(oeeData.AvailabilityLoss),
                    QualityLossSpan = TimeSpan.FromSeconds(oeeData.QualityLoss),
                    SpeedLossSpan = TimeSpan.FromSeconds(oeeData.SpeedLoss),
                    PerformanceLossSpan = TimeSpan.FromSeconds(oeeData.PerformanceLoss),
                    SystemLossSpan = TimeSpan.FromSeconds(oeeData.SystemLoss),
                    TotalLossSpan = TimeSpan.FromSeconds(oeeData.TotalLoss),
                    RunTimeSpan = TimeSpan.FromSeconds(oeeData.RunTime),
                    AdequateProdTimeSpan = TimeSpan.FromSeconds(oeeData.AdequateProdTime),
                };
            }
            // This is reached only when the DTO is null.
            return null;
        }

        /// <summary>
        /// Extension form for a sequence of per-place DTOs. The compiler picks Map(OEEDTO) for the
        /// method group by matching the element type. An empty sequence goes straight to MapList,
        /// and only a null sequence short-circuits here.
        /// </summary>
        public static List<Oee> Map(this IEnumerable<OEEDTO> oeeData)
        {
            if (oeeData == null)
                return null;

            // Each element goes through Map(OEEDTO), so a null element inside the sequence is
            // handed to that mapper, which returns null for it.
            return oeeData.MapList(Map);
        }

        /// <summary>
        /// Maps a factory division record with the same field layout as the per-place mapper. The
        /// division id is stored in ProdPlace_Id, so downstream code sees divisions and places
        /// through one identifier slot.
        /// </summary>
        public static Oee Map(FactoryDivisionOee oeeData)
        {
            if (oeeData != null)
            {
                // Apart from the id source, this initializer repeats the per-place mapping line
                // for line. A change to one field list usually has to be made in all three
                // mappers.
                return new Oee
                {
                    ProdPlace_Id = oeeData.FactoryDivisionId,
                    PeriodKeyId = oeeData.PeriodKeyId,
                    PlanProdTimeSpan = TimeSpan.FromSeconds(oeeData.PlanTime),
                    TotalTimeSpan = TimeSpan.FromSeconds(oeeData.TotalTime),
                    AvailTimeSpan = TimeSpan.FromSeconds(oeeData.AvailTime),
                    SchedTimeSpan = TimeSpan.FromSeconds(oeeData.ShedTime),
                    TEEP = oeeData.TEEP,
                    Loading = oeeData.Loading,
                    Utilization = oeeData.Utilization.HasValue ? (double?)oeeData.Utilization.Value : null,
                    QualityGoal = oeeData.QualityGoal,
                    PerformanceGoal = oeeData.PerformanceGoal,
                    AvailabilityGoal = oeeData.AvailabilityGoal,
                    OEEGoal = oeeData.OEEGoal,
                    Quality_capped = oeeData.Quality_capped,
                    Quality = oeeData.Quality,
                    Performance_capped = oeeData.Performance_capped,
                    Performance = oeeData.Performance,
                    Availability_capped = oeeData.Availability_capped,
                    Availability = oeeData.Availability,
                    OEE_capped = oeeData.OEE_capped,
                    OEE = oeeData.OEE,
                    IEE = oeeData.IEE.HasValue ? (double?)oeeData.IEE.Value : null,
                    TotalScrappedAmount = oeeData.TotalScrappedAmount,
                    TotalProducedAmount = oeeData.TotalProducedAmount,
                    ProductionTimeWithinOrdersSpan = TimeSpan.FromSeconds(oeeData.ProductionTimeWithinOrders),
                    ProductionTimeAfterSystemLossSpan = TimeSpan.FromSeconds(oeeData.ProductionTimeAfterSystemLoss),
                    ProductionTimeOutsideOrdersSpan = TimeSpan.FromSeconds(oeeData.ProductionTimeOutsideOrders),
                    EstimProdTimeSpan = TimeSpan.FromSeconds(oeeData.EstimProdTime),
                    PlannedDowntimeSpan = TimeSpan.FromSeconds(oeeData.PlannedDowntime),
                    AvailabilityLossSpan = TimeSpan.FromSeconds(oeeData.AvailabilityLoss),
                    QualityLossSpan = TimeSpan.FromSeconds(oeeData.QualityLoss),
                    SpeedLossSpan = TimeSpan.FromSeconds(oeeData.SpeedLoss),
                    PerformanceLossSpan = TimeSpan.FromSeconds(oeeData.PerformanceLoss),
                    SystemLossSpan = TimeSpan.FromSeconds(oeeData.SystemLoss),
                    TotalLossSpan = TimeSpan.FromSeconds(oeeData.TotalLoss),
                    RunTimeSpan = TimeSpan.FromSeconds(oeeData.RunTime),
                    AdequateProdTimeSpan = TimeSpan.FromSeconds(oeeData.AdequateProdTime),
                };
            }
            // A null division record yields null.
            return null;
        }

        /// <summary>
        /// Sequence overload for division records. Overload resolution on the element type routes
        /// each item to Map(FactoryDivisionOee). A null sequence returns null instead of an empty
        /// list.
        /// </summary>
        public static List<Oee> Map(this IEnumerable<FactoryDivisionOee> oeeData)
        {
            if (oeeData == null)
                return null;

            // The per-item mapper is chosen by the element type FactoryDivisionOee.
            return oeeData.MapList(Map);
        }

        /// <summary>
        /// Extension mapper for a detailed history entry. Unlike the other two mappers, it sets IEE
        /// to a fixed 0 and does not read it from the source. When such entries are aggregated,
        /// each one therefore counts as 0 in the weighted IEE while still adding its planned time
        /// to the weight.
        /// </summary>
        public static Oee Map(this OeeHistoryDetailedDto oeeData)
        {
            if (oeeData != null)
            {
                // Durations here also come from seconds and are converted with
                // TimeSpan.FromSeconds. Utilization keeps its nullable handling, so an absent
                // value stays null.
                return new Oee
                {
                    ProdPlace_Id = oeeData.ProdPlace_Id,
                    PeriodKeyId = oeeData.PeriodKeyId,
                    PlanProdTimeSpan = TimeSpan.FromSeconds(oeeData.PlanTime),
                    TotalTimeSpan = TimeSpan.FromSeconds(oeeData.TotalTime),
                    AvailTimeSpan = TimeSpan.FromSeconds(oeeData.AvailTime),
                    SchedTimeSpan = TimeSpan.FromSeconds(oeeData.ShedTime),
                    TEEP = oeeData.TEEP,
                    Loading = oeeData.Loading,
                    Utilization = oeeData.Utilization.HasValue ? (double?)oeeData.Utilization.Value : null,
                    QualityGoal = oeeData.QualityGoal,
                    PerformanceGoal = oeeData.PerformanceGoal,
                    AvailabilityGoal = oeeData.AvailabilityGoal,
                    OEEGoal = oeeData.OEEGoal,
                    Quality_capped = oeeData.Quality_capped,
                    Quality = oeeData.Quality,
                    Performance_capped = oeeData.Performance_capped,
                    Performance = oeeData.Performance,
                    Availability_capped = oeeData.Availability_capped,
                    Availability = oeeData.Availability,
                    OEE_capped = oeeData.OEE_capped,
                    OEE = oeeData.OEE,
                    IEE = 0,
                    TotalScrappedAmount = oeeData.TotalScrappedAmount,
                    TotalProducedAmount = oeeData.TotalProducedAmount,
                    ProductionTimeWithinOrdersSpan = TimeSpan.FromSeconds(oeeData.ProductionTimeWithinOrders),
                    ProductionTimeAfterSystemLossSpan = TimeSpan.FromSeconds(oeeData.ProductionTimeAfterSystemLoss),
                    ProductionTimeOutsideOrdersSpan = TimeSpan.FromSeconds(oeeData.ProductionTimeOutsideOrders),
                    EstimProdTimeSpan = TimeSpan.FromSeconds(oeeData.EstimProdTime),
                    PlannedDowntimeSpan = TimeSpan.FromSeconds(oeeData.PlannedDowntime),
                    AvailabilityLossSpan = TimeSpan.FromSeconds(oeeData.AvailabilityLoss),
                    QualityLossSpan = TimeSpan.FromSeconds(oeeData.QualityLoss),
                    SpeedLossSpan = TimeSpan.FromSeconds(oeeData.SpeedLoss),
                    PerformanceLossSpan = TimeSpan.FromSeconds(oeeData.PerformanceLoss),
                    SystemLossSpan = TimeSpan.FromSeconds(oeeData.SystemLoss),
                    TotalLossSpan = TimeSpan.FromSeconds(oeeData.TotalLoss),
                    RunTimeSpan = TimeSpan.FromSeconds(oeeData.RunTime),
                    AdequateProdTimeSpan = TimeSpan.FromSeconds(oeeData.AdequateProdTime),
                };
            }
            // A null history entry yields null.
            return null;
        }

        private static double SumUpWeighted(IEnumerable<Oee> values, Func<Oee, double?> get, Func<Oee, double?> getWeight)
        {
            return values.Sum(oee => get(oee).GetValueOrDefault() * getWeight(oee).GetValueOrDefault()).SafeDivisionWhenZero(values.Sum(oee => getWeight(oee).GetValueOrDefault()), 0d);
        }

        /// <summary>
        /// Computes a weighted average of one nullable figure, using each record's planned
        /// production time in seconds as its weight. Worked example: OEE 0.8 over 3600 s and 0.5
        /// over 1800 s gives (2880 + 900) / 5400 = 0.7.
        /// </summary>
        private static double SumUpWeightedByPlanProdTime(IEnumerable<Oee> values, Func<Oee, double?> get)
        {
            // GetValueOrDefault turns a null figure into 0, but that record's planned time still
            // enters the divisor. For instance, Utilization 0.8 over 3600 s plus a null over 1800
            // s gives 2880 / 5400 ≈ 0.533. A total weight of zero is sent to SafeDivisionWhenZero
            // with 0d as the fallback value.
            return values.Sum(oee => get(oee).GetValueOrDefault() * (oee.PlanProdTimeSpan.TotalSeconds)).SafeDivisionWhenZero(values.Sum(oee => (oee.PlanProdTimeSpan.TotalSeconds)), 0d);
        }

        /// <summary>
        /// Merges several records into one. Durations and amounts are summed and every other
        /// numeric figure is averaged by planned production time. Only a null list returns null.
        /// </summary>
        public static Oee Aggregate(List<Oee> oeeData)
        {
            // ProdPlace_Id is set to 0 because the merged record no longer belongs to one place.
            // PeriodKeyId is taken from the first item only, which assumes all items share a
            // period. An empty list produces zero sums, a null PeriodKeyId, and weighted figures
            // that depend on the zero-weight fallback.
            if (oeeData != null)
                return new Oee
                {
                    ProdPlace_Id = 0,
                    PeriodKeyId = oeeData.FirstOrDefault()?.PeriodKeyId,
                    PlanProdTimeSpan = oeeData.SumTimeSpans(oee => oee.PlanProdTimeSpan),
                    TotalTimeSpan = oeeData.SumTimeSpans(oee => oee.TotalTimeSpan),
                    AvailTimeSpan = oeeData.SumTimeSpans(oee => oee.AvailTimeSpan),
                    SchedTimeSpan = oeeData.SumTimeSpans(oee => oee.SchedTimeSpan),
                    TEEP = SumUpWeightedByPlanProdTime(oeeData, oee => oee.TEEP),
                    Loading = SumUpWeightedByPlanProdTime(oeeData, oee => oee.Loading),
                    QualityGoal = SumUpWeightedByPlanProdTime(oeeData, oee => oee.QualityGoal),
                    PerformanceGoal = SumUpWeightedByPlanProdTime(oeeData, oee => oee.PerformanceGoal),
                    AvailabilityGoal = SumUpWeightedByPlanProdTime(oeeData, oee => oee.AvailabilityGoal),
                    OEEGoal = SumUpWeightedByPlanProdTime(oeeData, oee => oee.OEEGoal),
                    Quality_capped = SumUpWeightedByPlanProdTime(oeeData, oee => oee.Quality_capped),
                    Quality = SumUpWeightedByPlanProdTime(oeeData, oee => oee.Quality),
                    Performance_capped = SumUpWeightedByPlanProdTime(oeeData, oee => oee.Performance_capped),
                    Performance = SumUpWeightedByPlanProdTime(oeeData, oee => oee.Performance),
                    Availability_capped = SumUpWeightedByPlanProdTime(oeeData, oee => oee.Availability_capped),
                    Availability = SumUpWeightedByPlanProdTime(oeeData, oee => oee.Availability),
                    OEE_capped = SumUpWeightedByPlanProdTime(oeeData, oee => oee.OEE_capped),
                    OEE = SumUpWeightedByPlanProdTime(oeeData, oee => oee.OEE),
                    TotalScrappedAmount = oeeData.Sum(oee => oee.TotalScrappedAmount),
                    TotalProducedAmount = oeeData.Sum(oee => oee.TotalProducedAmount),
                    ProductionTimeWithinOrdersSpan = oeeData.SumTimeSpans(oee => oee.ProductionTimeWithinOrdersSpan),
                    ProductionTimeAfterSystemLossSpan = oeeData.SumTimeSpans(oee => oee.ProductionTimeAfterSystemLossSpan),
                    ProductionTimeOutsideOrdersSpan = oeeData.SumTimeSpans(oee => oee.ProductionTimeOutsideOrdersSpan),
                    EstimProdTimeSpan = oeeData.SumTimeSpans(oee => oee.EstimProdTimeSpan),
                    PlannedDowntimeSpan = oeeData.SumTimeSpans(oee => oee.PlannedDowntimeSpan),
                    AvailabilityLossSpan = oeeData.SumTimeSpans(oee => oee.AvailabilityLossSpan),
                    QualityLossSpan = oeeData.SumTimeSpans(oee => oee.QualityLossSpan),
                    SpeedLossSpan = oeeData.SumTimeSpans(oee => oee.SpeedLossSpan),
                    PerformanceLossSpan = oeeData.SumTimeSpans(oee => oee.PerformanceLossSpan),
                    SystemLossSpan = oeeData.SumTimeSpans(oee => oee.SystemLossSpan),
                    TotalLossSpan = oeeData.SumTimeSpans(oee => oee.TotalLossSpan),
                    RunTimeSpan = oeeData.SumTimeSpans(oee => oee.RunTimeSpan),
                    AdequateProdTimeSpan = oeeData.SumTimeSpans(oee => oee.AdequateProdTimeSpan),
                    Utilization = SumUpWeightedByPlanProdTime(oeeData, oee => oee.Utilization),
                    IEE = SumUpWeightedByPlanProdTime(oeeData, oee => oee.IEE)
                };
            // This is reached only for a null list.
            return null;
        }
    }
}
