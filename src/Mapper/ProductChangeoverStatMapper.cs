/*
 * Converts ASL per-product changeover statistics into ProductChangeoverStat objects, each with its
 * per-type changeovers and with totals rolled up from those changeovers.
 */
using System.Collections.Generic;
using System.Linq;
using BRATAFEN.BL.Common.Classes;
using System;
using ASL.Services.Services.Articles;

namespace ASLClient.Mapper
{
    public static class ProductChangeoverStatMapper
    {
        public static ProductChangeoverStat Map(ProductChangeoverStatistics productData)
        {
            if (productData == null) { return null; }
            // Goal, machine and product are set before the children are built, because each child
            // copies them from this object.
            var result = new ProductChangeoverStat
            {
                Machine_Id = productData.ProdPlace_Id,
                Product = productData.Product,
                Goal = TimeSpan.FromSeconds(productData.Goal ?? 0),
                AccumulatedGoal = TimeSpan.FromSeconds(productData.AccumulatedGoal ?? 0)
            };
            // A null Types leaves Changeovers null and every total zero. An empty Types list gives
            // zero Count and TotalMin, but Max, Min and Average throw on it.
            result.Changeovers = productData.Types?.Select(t => ProductChangeoverMapper.Map(t, result)).ToList();
            result.Count = result.Changeovers?.Sum(c => c.Count) ?? 0;
            result.TotalMin = result.Changeovers?.Sum(c => c.TotalMin) ?? 0;
            result.LongestMin = result.Changeovers?.Max(c => c.LongestMin) ?? 0;
            result.ShortestMin = result.Changeovers?.Min(c => c.ShortestMin) ?? 0;
            result.AverageMin = result.Changeovers?.Average(c => c.AverageMin) ?? 0;
            return result;
        }

        public static List<ProductChangeoverStat> Map(this IEnumerable<ProductChangeoverStatistics> list)
        {
            if (list == null) { return null; }
            return list.MapList(Map);
        }
    }
}
