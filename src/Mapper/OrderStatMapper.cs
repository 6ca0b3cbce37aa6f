/*
 * Converts overall-statistics records from the service layer into the client's OrderStat objects,
 * either one at a time or as a whole sequence. The single-item Map resolves one time zone per
 * record and applies it to every timestamp. It fills most missing numbers with 0 and a few goal
 * and per-unit factors with 1, and it stamps the caller's time-unit coefficient onto the result.
 * Several fields are renamed along the way, such as ArticleNumber to ProductNumber, RiggTime to
 * ChangeOverTime and OrderStartTime to StartTime. The list Map is an extension method that sends
 * each element through the single-item Map with the same coefficient, so both paths build
 * identical objects.
 */
namespace ASLClient.Mapper
{
    using System.Collections.Generic;

    using ASL.Services.Services.OverallStatistics;

    using BRATAFEN.BL.Common.Classes;
    using BRATAFEN.BL.Common.Extensions;

    using NodaTime;

    /// <summary>
    /// The order stat mapper.
    /// </summary>
    public static class OrderStatMapper
    {
        /// <summary>
        /// The map.
        /// </summary>
        /// <param name="order">
        /// The order.
        /// </param>
        /// <returns>
        /// The <see cref="OrderStat"/>.
        /// </returns>
        public static OrderStat Map(OrderStatistics order, int timeUnitCoeff = 1)
        {
            // A null record gives null rather than an empty OrderStat, so callers must check the
            // result; the list overload passes each element through this same check.
            if (order == null) return null;
            // The ?? falls back to UTC both when the record has no TimeZone and when GetTZ returns
            // null. The one zone found here is then used for all twelve zoned timestamps below, so
            // a record's observed, planned, export, import, update, start and end times are always
            // expressed in the same zone, and a null timestamp stays null.
            var tz = (order.TimeZone?.GetTZ()) ?? DateTimeZone.Utc;

            // Nullable source values are handled in three ways. Most counts, ratios and times
            // default to 0; for example, a null OEE or DowntimeOccasionCount becomes 0. Goal cycle
            // times and per-unit factors default to 1 instead: GoalCycleTime from OPUnitTime,
            // AmountPerUnit, AmountPerPulseStart, MachineGoalCycleTime, GoalCycleTimeInUnits and
            // GoalCycleTimeInSeconds. OPUnitTimeInclPlanningFactor and
            // LastBatchProducedFromBatchTable keep null through an explicit conditional, so a
            // missing value stays distinct from 0, whereas LastBatchProducedCalculated turns a
            // missing value into 0. Fields without ?? are copied as they are.
            return new OrderStat
            {
                ProdPlace_Id = order.ProdPlace_Id,
                OrderSpecificCost = order.OrderSpecificCost ?? 0,
                ProductType = order.ArticleType,
                CustomerName = order.CustomerName,
                GoalCycleTimeMachine = order.GoalCycleTimeMachine ?? 0,
                CS1Name = order.CS1Name,
                CS2Name = order.CS2Name,
                CS3Name = order.CS3Name,
                CS4Name = order.CS4Name,
                CS5Name = order.CS5Name,
                CS6Name = order.CS6Name,
                CS7Name = order.CS7Name,
                CS8Name = order.CS8Name,
                CS9Name = order.CS9Name,
                CS10Name = order.CS10Name,
                CS11Name = order.CS11Name,
                CS12Name = order.CS12Name,
                CS13Name = order.CS13Name,
                CS14Name = order.CS14Name,
                FirstObStartTime = order.FirstObStartTime?.GetZoned(tz),
                FirstObEndTime = order.FirstObEndTime?.GetZoned(tz),
                DowntimeOccasionCount = order.DowntimeOccasionCount ?? 0,
                LastObStartTime = order.LastObStartTime?.GetZoned(tz),
                LastObEndTime = order.LastObEndTime?.GetZoned(tz),
                SalesPrice = order.SalesPrice,
                MaterialCostPerUnit = order.MaterialCostPerUnit ?? 0,
                StatusMPS = order.StatusMPS,
                FixtureWeight = order.FixtureWeight,
                ChangeOverTimeSec = order.ChangeOverTimeSec ?? 0,
                Updated = order.Updated?.GetZoned(tz),
                Flag = order.Flag,
                Extra = order.Extra,
                GoalCycleTime = (double)(order.OPUnitTime ?? 1),
                First = order.First,
                Second = order.Second,
                AmountPerUnit = (double)(order.AmountPerUnit ?? 1),
                StartTimePlanned = order.StartTime_planned?.GetZoned(tz),
                EndTimePlanned = order.EndTime_planned?.GetZoned(tz),
                ReportNo = order.ReportNo,
                MedianSpeedInSeconds = order.MedianSpeedInSeconds ?? 0,
                ProdTimePlanned = order.ProdTime_planned?.GetZoned(tz),
                NumberOfPersonsPlanned = (double)(order.NumberOfPersonsPlanned ?? 0),
                NumberOfPersonsUsed = (double)(order.NumberOfPersonsUsed ?? 0),
                ToWorkCenter = order.ToWorkCenter,
                PercLowerPlanned = order.PercLowerPlanned,
                PercGreaterPlanned = order.PercGreaterPlanned,
                ExportStatus = order.ExportStatus,
                ExportDate = order.ExportDate?.GetZoned(tz),
                AmountPerPulseStart = (double)(order.AmountPerPulseStart ?? 1),
                OPUnitTimeInclPlanningFactor = order.OPUnitTimeInclPlanningFactor == null ? (double?)null : (double)order.OPUnitTimeInclPlanningFactor,
                ReportId = order.ReportId,
                OrderMaterialSequence = order.OrderMaterialSequence,
                Imported = order.Imported?.GetZoned(tz),
                MedianSpeedInUnits = order.MedianSpeedInUnits,
                EndTime = order.OrderEndTime?.GetZoned(tz),
                StartTime = order.OrderStartTime?.GetZoned(tz),
                Priority = order.Priority,
                NumberOfPersonsCurrent = order.NumberOfPersonsCurrent ?? 0,
                ProductDescription = order.ProductDescription,
                Active = order.Active,
                EstimatedAmount = order.EstimatedAmount ?? 0,
                Completed = order.Completed,
                UserId = order.UserId,
                OrderNumber = order.OrderNumber,
                OrderId = order.Order_Id,
                AmountUnit = order.AmountUnit,
                OperatorStationName = order.OperatorStationName,
                ProdPlaceName = order.ProdPlaceName,
                CS8 = order.CS8,
                CS7 = order.CS7,
                CS6 = order.CS6,
                CS5 = order.CS5,
                CS4 = order.CS4,
                CS3 = order.CS3,
                CS2 = order.CS2,
                CS1 = order.CS1,
                CsFields = CsFieldMapper.Map(order.CsFields),
                ChangeOverTime = order.RiggTime,
                Notes = order.Notes,
                ProductNumber = order.ArticleNumber,
                ProductId = order.Article_Id,
                MedianCycleTimeInSeconds = order.MedianCycleTimeInSeconds ?? 0,
                MedianCycleTimeInUnits = order.MedianCycleTimeInUnits ?? 0,
                AvailabilityPerformance = order.AvailabilityPerformance ?? 0,
                PaceGoalInUnits = order.PaceGoalInUnits ?? 0,
                PaceGoalInSeconds = order.PaceGoalInSeconds ?? 0,
                TotalTime = order.TotalTime,
                PaceInUnits = order.PaceInUnits,
                PaceInSeconds = order.PaceInSeconds,
                AutoScrapOEE = order.AutoScrapOEE,
                AutoScrap = order.AutoScrap,
                SpeedInUnits = order.SpeedInUnits ?? 0,
                SpeedInSeconds = order.SpeedInSeconds ?? 0,
                SpeedGoalInUnits = order.SpeedGoalInUnits ?? 0,
                SpeedGoalInSeconds = order.SpeedGoalInSeconds ?? 0,
                CycleTimeInUnits = order.CycleTimeInUnits ?? 0,
                PerformanceLoss = order.PerformanceLoss,
                QualityLoss = order.QualityLoss,
                IEE = order.IEE ?? 0,
                QualityRatio = order.QualityRatio ?? 0,
                TechnicalAvailability = order.TechnicalAvailability ?? 0,
                TechnicalAvailabilityGoal = order.TechnicalAvailabilityGoal,
                Loading = order.Loading ?? 0,
                TEEP = order.TEEP ?? 0,
                ScrapLoss = order.ScrapLoss ?? 0,
                MachineGoalCycleTime = order.MachineGoalCycleTime ?? 1,
                MachineCycleTimeInSeconds = order.MachineCycleTimeInSeconds ?? 0,
                MachineCycleTimeInUnits = order.MachineCycleTimeInUnits ?? 0,
                MOTBF = order.MOTBF ?? 0,
                MTBD = order.MTBD ?? 0,
                MTBF = order.MTBF ?? 0,
                MTTA = order.MTTA ?? 0,
                MTTR = order.MTTR ?? 0,
                CycleTimeInSeconds = order.CycleTimeInSeconds ?? 0,
                GoalCycleTimeInUnits = order.GoalCycleTimeInUnits ?? 1,
                GoalCycleTimeInSeconds = order.GoalCycleTimeInSeconds ?? 1,
                QualityGoal = order.QualityGoal,
                OperatorStationId = order.OperatorStation_Id,
                ScheduledTime = order.ScheduledTime,
                PlannedTime = order.PlannedTime,
                NotPlanProd = order.NotPlanProd,
                AvailLoss = order.AvailLoss,
                TechnicalAvailabilityLoss = order.TechnicalAvailabilityLoss,
                SpeedLoss = order.SpeedLoss,
                ReworkLoss = order.ReworkLoss,
                SystemLoss = order.SystemLoss,
                AvailTime = order.AvailTime,
                ProdTime = order.ProdTime,
                RunTime = order.RunTime,
                TotalProducedAmountOEE = order.TotalProducedAmountOEE ?? 0,
                TotalScrappedAmountOEE = order.TotalScrappedAmountOEE ?? 0,
                ApprovedAmountOEE = order.ApprovedAmountOEE ?? 0,
                TotalProducedAmount = order.TotalProducedAmount ?? 0,
                TotalScrappedAmount = order.TotalScrappedAmount ?? 0,
                PerformanceGoal = order.PerformanceGoal,
                AvailabilityGoal = order.AvailabilityGoal,
                OEEGoal = order.OEEGoal,
                OEECapped = order.OEE_capped ?? 0,
                OEE = order.OEE ?? 0,
                QualityCapped = order.Quality_capped ?? 0,
                MCBF = order.MCBF ?? 0,
                Quality = order.Quality ?? 0,
                Performance = order.Performance ?? 0,
                AvailabilityCapped = order.Availability_capped ?? 0,
                Availability = order.Availability ?? 0,
                EstimProdTime = order.EstimProdTime,
                SpeedCalcLoss = order.SpeedCalcLoss,
                ApprovedAmount = order.ApprovedAmount ?? 0,
                PerformanceCapped = order.Performance_capped ?? 0,
                MPABF = order.MPABF ?? 0,
                PuEndAmount = (double)(order.PUTimeEnd ?? 0),
                PuStartAmount = (double)(order.PUTimeStart ?? 0),
                PuScrappedAmount = (double)(order.PUTimeScrapped ?? 0),
                LastBatchProducedCalculated = (double)(order.LastBatchTotalProducedAmount ?? 0),
                LastBatchProducedFromBatchTable = order.LastBatchProducedAmount == null ? (double?)null : (double)order.LastBatchProducedAmount,
                AmountPerScrapFactor = (double)order.AmountPerScrapFactor,
                AmountPerScrapUnit = order.AmountPerScrapUnit,
                TimeUnitCoeff = timeUnitCoeff,
            };
        }

        /// <summary>
        /// Works on whole sequences as an extension method. timeUnitCoeff defaults to 1, just as in
        /// the single-item Map, so a caller that omits it gets TimeUnitCoeff 1 on every element;
        /// for example, passing 60 stamps 60 on every mapped record and changes no other value.
        /// </summary>
        public static List<OrderStat> Map(this IEnumerable<OrderStatistics> list, int timeUnitCoeff = 1)
        {
            // A null sequence returns null rather than an empty list, so callers have to handle
            // null from both overloads.
            if (list == null) return null;
            // A lambda is used instead of a method group because the coefficient has to travel
            // with each element. Every element goes through the single-item Map, where a null
            // element becomes null.
            return list.MapList(asl => Map(asl, timeUnitCoeff));
        }
    }
}
