/*
 * Converts ASL scrap-by-article records, singly or as a list, into the client's ScrapByArticle; a
 * null record gives null.
 */
using BRATAFEN.BL.Common.Classes;
using System.Collections.Generic;

namespace ASLClient.Mapper
{
    public static class ScrapByArticleMapper
    {
        /// <summary>
        /// Renames fields on the way: OperatorStation_Id becomes MachineId, Article becomes
        /// ProductNo and Path becomes ScrapTypePath. A missing ScrapTypeId becomes 0.
        /// </summary>
        public static ScrapByArticle Map(ASL.Services.Services.ScrapType.ScrapByArticle aslScrapByArticle)
        {
            if (aslScrapByArticle != null)
            {
                return new ScrapByArticle
                {
                    MachineId = aslScrapByArticle.OperatorStation_Id,
                    ProductNo = aslScrapByArticle.Article,
                    ScrapTypeId = aslScrapByArticle.ScrapTypeId.GetValueOrDefault(),
                    ScrapTypeName = aslScrapByArticle.ScrapTypeName,
                    ScrapTypePath = aslScrapByArticle.Path,
                    Color = aslScrapByArticle.Color,
                    ScrappedAmount = aslScrapByArticle.ScrappedAmount,
                    ScrapOccasionCount = aslScrapByArticle.ScrapOccasionCount,
                    ScrapLoss = aslScrapByArticle.ScrapLoss,
                    OperatorStationName = aslScrapByArticle.OperatorStationName
                };
            }
            return null;
        }

        public static List<ScrapByArticle> Map(this IEnumerable<ASL.Services.Services.ScrapType.ScrapByArticle> list)
        {
            // A null list returns null instead of being passed to MapList, and each element goes
            // through the single-record overload.
            if (list == null) return null;
            return list.MapList(Map);
        }
    }
}
