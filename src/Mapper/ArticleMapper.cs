/*
 * Translates articles between the service DTOs (detailed and overridden) and the shared Article
 * class. Scalar fields are copied as they are, and the CS array becomes a dictionary keyed from 1
 * and back again. Operator station attributes and documents are handed to their own mappers, and
 * service time spans are carried across as total seconds. Null inputs give null outputs, and the
 * list overloads map each element through MapList.
 */
using System.Collections.Generic;
using System.Linq;
using ASL.Services.Articles;
using BRATAFEN.BL.Common.Classes;
using System;
using ASL.Services.Articles.Services.Article;

namespace ASLClient.Mapper
{
    public static class ArticleMapper
    {

        #region ARTICLE
        /// <summary>
        /// Keys are 1-based positions, so {"a","b"} becomes {1:"a", 2:"b"}; an empty array gives an
        /// empty dictionary, null elements are kept as values, and a null array throws when Length
        /// is read.
        /// </summary>
        public static Dictionary<int, string> MapCS(string[] cs)
        {
            return Enumerable.Range(0, cs.Length)
                .ToDictionary(n => n + 1, n => cs[n]);
        }

        /// <summary>
        /// The array length equals the largest key, so gaps stay null: {1:"a", 3:"c"} gives ["a",
        /// null, "c"]. An empty dictionary gives an empty array. Keys must be 1 or more, because
        /// key 0 indexes position -1, and a null dictionary throws on Count.
        /// </summary>
        public static string[] MapCSToAsl(Dictionary<int, string> cs)
        {
            var maxID = cs.Count == 0 ? 0 : cs.Keys.Max();
            var toReturn = new string[maxID];
            cs.ToList().ForEach(pair => { toReturn[pair.Key - 1] = pair.Value; });
            return toReturn;
        }

        /// <summary>
        /// A missing changeover or goal cycle time becomes a zero TimeSpan through total seconds,
        /// so after mapping "absent" and "zero" look the same; DistributionFactor is copied
        /// unchanged.
        /// </summary>
        public static Article Map(this ArticleDetailedDTO aslArticle)
        {
            if (aslArticle == null) return null;

            return new Article
            {
                OSesAttributes = ArticleOperatorStationAttributeMapper.Map(aslArticle.OSesAttributes),
                CS = MapCS(aslArticle.CS),
                MaterialCostPerUnit = aslArticle.MaterialCostPerUnit,
                NumberOfPersons = aslArticle.NumberOfPersons,
                ScrappedAmountUnitName = aslArticle.ScrappedAmountUnitName,
                ScrappedAmountPerPulse = aslArticle.ScrappedAmountPerPulse,
                AmountPerPulseEnd = aslArticle.AmountPerPulseEnd,
                AmountPerPulseStart = aslArticle.AmountPerPulseStart,
                ChangeoverTime = TimeSpan.FromSeconds(aslArticle.ChangeoverTime?.TotalSeconds ?? 0.0),
                GoalCycleTime = TimeSpan.FromSeconds(aslArticle.GoalCycleTime?.TotalSeconds ?? 0.0),
                notActive = aslArticle.notActive,
                Notes = aslArticle.Notes,
                Updated = aslArticle.Updated,
                Sort = aslArticle.Sort,
                Description = aslArticle.Description,
                Number = aslArticle.Number,
                Id = aslArticle.Id,
                Document = ArticleDocumentMapper.Map(aslArticle.Document),
                DistributionFactor = aslArticle.DistributionFactor
            };
        }



        /// <summary>
        /// An extension overload; a null sequence returns null rather than an empty list.
        /// </summary>
        public static List<Article> Map(this IEnumerable<ArticleDetailedDTO> list)
        {
            if(list == null) return null;
            return list.MapList(Map);
        }

        /// <summary>
        /// Copies the same fields as the detailed overload, except that a null DistributionFactor
        /// defaults to 1 here; a DTO value of 2.5 stays 2.5.
        /// </summary>
        internal static Article Map(OverridenArticleDTO aslArticle)
        {
            if (aslArticle == null) return null;

            return new Article
            {
                OSesAttributes = null, //OSesAttributes. Through "OverridenArticleDTO" mapping not allowed
                CS = MapCS(aslArticle.CS),
                MaterialCostPerUnit = aslArticle.MaterialCostPerUnit,
                NumberOfPersons = aslArticle.NumberOfPersons,
                ScrappedAmountUnitName = aslArticle.ScrappedAmountUnitName,
                ScrappedAmountPerPulse = aslArticle.ScrappedAmountPerPulse,
                AmountPerPulseEnd = aslArticle.AmountPerPulseEnd,
                AmountPerPulseStart = aslArticle.AmountPerPulseStart,
                ChangeoverTime = TimeSpan.FromSeconds(aslArticle.ChangeoverTime?.TotalSeconds ?? 0.0),
                GoalCycleTime = TimeSpan.FromSeconds(aslArticle.GoalCycleTime?.TotalSeconds ?? 0.0),
                notActive = aslArticle.notActive,
                Notes = aslArticle.Notes,
                Updated = aslArticle.Updated,
                Sort = aslArticle.Sort,
                Description = aslArticle.Description,
                Number = aslArticle.Number,
                Id = aslArticle.Id,
                Document = ArticleDocumentMapper.Map(aslArticle.Document),
                DistributionFactor = aslArticle.DistributionFactor ?? 1
            };
        }

        /// <summary>
        /// Takes a List rather than an IEnumerable; a null list returns null.
        /// </summary>
        internal static List<Article> Map(this List<OverridenArticleDTO> list)
        {
            if (list == null) return null;
            return list.MapList(Map);
        }

        /// <summary>
        /// Reverses the detailed Map. The Article's non-nullable time spans pass through total
        /// seconds into the service TimeSpan, so a zero time is sent as an explicit zero. A null CS
        /// dictionary throws inside MapCSToAsl, while a null Document or OSesAttributes maps to
        /// null.
        /// </summary>
        internal static ArticleDetailedDTO MapToAsl(Article article)
        {
            if (article == null) return null;

            return new ArticleDetailedDTO
            {
                OSesAttributes = ArticleOperatorStationAttributeMapper.MapToAsl(article.OSesAttributes),
                CS = MapCSToAsl(article.CS),
                MaterialCostPerUnit = article.MaterialCostPerUnit,
                NumberOfPersons = article.NumberOfPersons,
                ScrappedAmountUnitName = article.ScrappedAmountUnitName,
                ScrappedAmountPerPulse = article.ScrappedAmountPerPulse,
                AmountPerPulseEnd = article.AmountPerPulseEnd,
                AmountPerPulseStart = article.AmountPerPulseStart,
                ChangeoverTime = ASL.Abstract.Entities.TimeSpan.FromSeconds(article.ChangeoverTime.TotalSeconds),
                GoalCycleTime = ASL.Abstract.Entities.TimeSpan.FromSeconds(article.GoalCycleTime.TotalSeconds),
                notActive = article.notActive,
                Notes = article.Notes,
                Updated = article.Updated,
                Sort = article.Sort,
                Description = article.Description,
                Number = article.Number,
                Id = article.Id,
                Document = ArticleDocumentMapper.MapToAsl(article.Document),
                DistributionFactor = article.DistributionFactor,
            };
        }

        /// <summary>
        /// A null sequence returns null; each article goes through the single-article MapToAsl.
        /// </summary>
        internal static List<ArticleDetailedDTO> MapToAsl(this IEnumerable<Article> list)
        {
            if (list == null) return null;
            return list.MapList(MapToAsl);
        }

        #endregion
    }
}
