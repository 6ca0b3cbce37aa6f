/*
 * Flattens overall-statistics order history records into OrderHistoryStat objects with an object
 * initializer. Some fields are renamed, and missing goals and totals are replaced with zero.
 */
using System.Collections.Generic;
using ASL.Services.Services.OverallStatistics;
using NodaTime;
using BRATAFEN.BL.Common.Classes;
using BRATAFEN.BL.Common.Extensions;

namespace ASLClient.Mapper
{
    public static class OrderHistoryStatMapper
    {
        /// <summary>
        /// Declared as an extension method, so it can also be called as record.Map(). A null record
        /// returns null.
        /// </summary>
        public static OrderHistoryStat Map(this OrderHistoryStatistics aslOrder)
        {
            if (aslOrder != null)
            {
                // StartTime is copied as-is from OrderStartTime, with no time-zone conversion.
                // ArticleNumber feeds ProductName, and RiggTime is cast explicitly to long for
                // ChangeOverTime. Null goals and amounts become 0; for example, a null AmountGoal
                // gives 0.0.
                return new OrderHistoryStat()
                {
                    ProdPlace_Id = aslOrder.ProdPlace_Id,
                    Order_Id = aslOrder.Order_Id,
                    OrderNumber = aslOrder.OrderNumber,
                    Notes = aslOrder.Notes,
                    EstimatedAmount = aslOrder.EstimatedAmount,
                    GoalCycleTime = aslOrder.GoalCycleTimeInSeconds ?? 0,
                    ChangeOverTime = (long)aslOrder.RiggTime,
                    StartTime = aslOrder.OrderStartTime,
                    ProductDescription = aslOrder.ProductDescription,
                    ProductName = aslOrder.ArticleNumber,
                    ProducedAmountOEE = aslOrder.TotalProducedAmountOEE,
                    ScrappedAmountOEE = aslOrder.TotalScrappedAmountOEE,
                    TotalProducedAmount = aslOrder.TotalProducedAmount ?? 0,
                    AmountGoal = (double)(aslOrder.AmountGoal ?? 0),
                    ApprovedAmountGoal = (double)(aslOrder.ApprovedAmountGoal ?? 0),
                    ApprovedAmountOEE = aslOrder.ApprovedAmountOEE ?? 0,
                };
            }
            return null;
        }

        public static List<OrderHistoryStat> Map(IEnumerable<OrderHistoryStatistics> list)
        {
            // A null sequence yields null rather than an empty list, and each element goes through
            // the single-item Map.
            return list?.MapList(Map);
        }
    }
}
