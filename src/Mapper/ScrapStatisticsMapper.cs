/*
 * Copies ASL scrap statistics DTOs field by field into ScrapStatistics entities under the same
 * names. A null input, single or list, gives null.
 */
using System.Collections.Generic;
using ASLClient.Entities;
using ASL.Services.Services.ScrapType;

namespace ASLClient.Mapper
{
    public static class ScrapStatisticsMapper
    {
        public static ScrapStatistics Map(ScrapStatisticsDTO asl)
        {
            if (asl != null)
            {
                return new ScrapStatistics
                {
                    Color = asl.Color,
                    CostTotal = asl.CostTotal,
                    Name = asl.Name,
                    OperatorStation_Id = asl.OperatorStation_Id,
                    ScrapOccasionCount = asl.ScrapOccasionCount,
                    ScrappedAmount = asl.ScrappedAmount,
                    ScrapType_Id = asl.ScrapType_Id,
                    Unit = asl.Unit
                };
            }
            return null;
        }
        /// <summary>
        /// Written as an extension, so a DTO sequence can be mapped with list.Map(). Each element
        /// goes through the single-DTO overload.
        /// </summary>
        public static List<ScrapStatistics> Map(this IEnumerable<ScrapStatisticsDTO> list)
        {
            if (list == null) return null;
            return list.MapList(Map);
        }
    }
}
