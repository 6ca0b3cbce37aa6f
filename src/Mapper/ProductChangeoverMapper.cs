/*
 * Turns ASL changeover figures for one changeover type into ProductChangeover objects, and folds a
 * list of them into a single total row. Map takes its goal, machine and product from the parent
 * ProductChangeoverStat, so the parent must already hold those values when Map is called.
 */
using System.Collections.Generic;
using System;
using BRATAFEN.BL.Common.Classes;
using System.Linq;

namespace ASLClient.Mapper
{
    public static class ProductChangeoverMapper
    {
        /// <summary>
        /// Both arguments must be non-null, otherwise the result is null. Second counts become
        /// TimeSpans, so a Total of 90 gives 1 minute 30 seconds.
        /// </summary>
        public static ProductChangeover Map(ASL.Services.Services.Articles.ProductChangeover productData, ProductChangeoverStat parent)
        {
            if (productData != null && parent != null)
            {
                return new ProductChangeover
                {
                    Id = productData.Id,
                    Type = productData.Type,
                    Total = TimeSpan.FromSeconds(productData.Total),
                    Count = productData.Count,
                    Average = TimeSpan.FromSeconds(productData.Average),
                    Shortest = TimeSpan.FromSeconds(productData.Shortest),
                    Longest = TimeSpan.FromSeconds(productData.Longest),
                    Goal = parent?.Goal ?? TimeSpan.Zero,
                    AccumulatedGoal = parent?.AccumulatedGoal ?? TimeSpan.Zero,
                    MachineId = parent?.Machine_Id ?? 0,
                    ProductNumber = parent?.Product
                };
            }
            return null;
        }

        /// <summary>
        /// Sums the counts and total time, averages the per-row averages, and takes the overall
        /// shortest and longest values. On an empty list, Average, Min and Max throw.
        /// </summary>
        public static ProductChangeover Aggregate(List<ProductChangeover> data)
        {
            if (data != null)
            {
                // Goal and AccumulatedGoal are counted once per machine and product pair, because
                // every row of a pair carries its parent's goal. For example, two rows for machine
                // 5, product A with goal 10 minutes, plus one row for machine 6, product B with
                // goal 4, give 14 rather than 24.
                return new ProductChangeover
                {
                    Id = 0,
                    Type = "c_Total",
                    MachineId = 0,
                    ProductNumber = "c_Total",
                    Count = data.Sum(d => d.Count),
                    Total = TimeSpan.FromMinutes(data.Sum(d => d.TotalMin)),
                    Average = TimeSpan.FromMinutes(data.Average(d => d.AverageMin)),
                    Shortest = TimeSpan.FromMinutes(data.Min(d => d.ShortestMin)),
                    Longest = TimeSpan.FromMinutes(data.Max(d => d.LongestMin)),
                    Goal = TimeSpan.FromMinutes(
                        data
                        .GroupBy(c => new { c.MachineId, c.ProductNumber })
                        .Select(g => g.FirstOrDefault()).Sum(d => d.GoalMin)),
                    AccumulatedGoal = TimeSpan.FromMinutes(
                        data
                        .GroupBy(c => new { c.MachineId, c.ProductNumber })
                        .Select(g => g.FirstOrDefault()).Sum(d => d.AccumulatedGoalMin)),
                };
            }
            return null;
        }
    }
}
