/*
 * Converts article statistics from the service layer into ArticleStat objects for this client. The
 * single-item Map creates a new ArticleStat and assigns each of its properties from the source
 * property with the same name. The list overload applies that Map to each item through MapList.
 * Both overloads return null when given null instead of throwing. No state is kept between calls,
 * so every result depends only on the argument passed in.
 */
using System;
using System.Collections.Generic;

using ASL.Client;
using ASL.Services.Services.OverallStatistics;

using BRATAFEN.BL.Common.Classes;
using BRATAFEN.BL.Common.Extensions;
namespace ASLClient.Mapper
{
    /// <summary>
    /// Holds no fields, so its methods need no setup or instance before they are called.
    /// </summary>
    public static class ArticleStatMapper
    {
        /// <summary>
        /// Produces a new object on each call. The source is only read, so changing the result
        /// later does not touch it.
        /// </summary>
        public static ArticleStat Map(ArticleStatistics asl)
        {
            // A null input gives a null result instead of a NullReferenceException, so callers and
            // the list overload must allow for null.
            if (asl == null)
                return null;

            // Every target property is set from the source property of the same name. A property
            // added to both types needs its own line here, or it stays at its default value in
            // every mapped result. Assignments are grouped loosely: the CS fields first, then the
            // rest roughly by name, with the article id, notes and number at the end.
            return new ArticleStat
            {
                CS1 = asl.CS1,
                CS2 = asl.CS2,
                CS3 = asl.CS3,
                CS4 = asl.CS4,
                CS5 = asl.CS5,
                CS6 = asl.CS6,
                CS7 = asl.CS7,
                CS8 = asl.CS8,
                ApprovedAmount = asl.ApprovedAmount,
                ApprovedAmountOEE = asl.ApprovedAmountOEE,
                ArticleDescription = asl.ArticleDescription,
                AutoScrap = asl.AutoScrap,
                AutoScrapOEE = asl.AutoScrapOEE,
                Availability = asl.Availability,
                AvailabilityGoal = asl.AvailabilityGoal,
                AvailabilityPerformance = asl.AvailabilityPerformance,
                Availability_capped = asl.Availability_capped,
                AvailLoss = asl.AvailLoss,
                AvailTime = asl.AvailTime,
                CycleTimeInSeconds = asl.CycleTimeInSeconds,
                CycleTimeInUnits = asl.CycleTimeInUnits,
                EstimProdTime = asl.EstimProdTime,
                GoalCycleTimeInSeconds = asl.GoalCycleTimeInSeconds,
                GoalCycleTimeInUnits = asl.GoalCycleTimeInUnits,
                IEE = asl.IEE,
                ImpMachine_Id = asl.ImpMachine_Id,
                Loading = asl.Loading,
                MachineCycleTimeInSeconds = asl.MachineCycleTimeInSeconds,
                MachineCycleTimeInUnits = asl.MachineCycleTimeInUnits,
                MachineGoalCycleTime = asl.MachineGoalCycleTime,
                MCBF = asl.MCBF,
                MOTBF = asl.MOTBF,
                MPABF = asl.MPABF,
                MTBD = asl.MTBD,
                MTBF = asl.MTBF,
                MTTA = asl.MTTA,
                MTTR = asl.MTTR,
                NotPlanProd = asl.NotPlanProd,
                OEE = asl.OEE,
                OEEGoal = asl.OEEGoal,
                OEE_capped = asl.OEE_capped,
                OperatorStation_Id = asl.OperatorStation_Id,
                PaceGoalInSeconds = asl.PaceGoalInSeconds,
                PaceGoalInUnits = asl.PaceGoalInUnits,
                PaceInSeconds = asl.PaceInSeconds,
                PaceInUnits = asl.PaceInUnits,
                Performance = asl.Performance,
                PerformanceGoal = asl.PerformanceGoal,
                PerformanceLoss = asl.PerformanceLoss,
                Performance_capped = asl.Performance_capped,
                PlannedTime = asl.PlannedTime,
                ProdPlace_Id = asl.ProdPlace_Id,
                ProdTime = asl.ProdTime,
                Quality = asl.Quality,
                QualityGoal = asl.QualityGoal,
                QualityLoss = asl.QualityLoss,
                QualityRatio = asl.QualityRatio,
                Quality_capped = asl.Quality_capped,
                ReworkLoss = asl.ReworkLoss,
                RiggTime = asl.RiggTime,
                RunTime = asl.RunTime,
                ScheduledTime = asl.ScheduledTime,
                ScrapLoss = asl.ScrapLoss,
                SpeedCalcLoss = asl.SpeedCalcLoss,
                SpeedGoalInSeconds = asl.SpeedGoalInSeconds,
                SpeedGoalInUnits = asl.SpeedGoalInUnits,
                SpeedInSeconds = asl.SpeedInSeconds,
                SpeedInUnits = asl.SpeedInUnits,
                SpeedLoss = asl.SpeedLoss,
                SystemLoss = asl.SystemLoss,
                TechnicalAvailability = asl.TechnicalAvailability,
                TechnicalAvailabilityGoal = asl.TechnicalAvailabilityGoal,
                TechnicalAvailabilityLoss = asl.TechnicalAvailabilityLoss,
                TEEP = asl.TEEP,
                TimeZone = asl.TimeZone,
                TimeZoneId = asl.TimeZoneId,
                TotalProducedAmount = asl.TotalProducedAmount,
                TotalProducedAmountOEE = asl.TotalProducedAmountOEE,
                TotalScrappedAmount = asl.TotalScrappedAmount,
                TotalScrappedAmountOEE = asl.TotalScrappedAmountOEE,
                TotalTime = asl.TotalTime,
                UtcOffsetSeconds = asl.UtcOffsetSeconds,
                Article_Id = asl.Article_Id,
                Notes = asl.Notes,
                ArticleNumber = asl.ArticleNumber,
            };
        }

        /// <summary>
        /// Declared as an extension method, so it can be called as list.Map() on any sequence of
        /// ArticleStatistics, including arrays and query results.
        /// </summary>
        public static List<ArticleStat> Map(this IEnumerable<ArticleStatistics> list)
        {
            // A null sequence returns null, not an empty list. An empty sequence goes on to
            // MapList.
            if (list == null) return null;

            // The single-item Map is passed as the per-item converter, so any null item in the
            // sequence is turned into null by that method rather than throwing.
            return list.MapList(Map);
        }
    }
}
