/*
 * Maps last-used-article DTOs from the ASL service into LastUsedArticle objects, singly or as a
 * list through MapList, copying each property to the one of the same name.
 */
using System.Collections.Generic;
using ASL.Services.Services.Articles;
using ASLClient.Mapper;

namespace BRATAFEN.BL.Common.Classes
{
    public static class LastUsedArticleMapper
    {
        /// <summary>
        /// ArticleClient.GetLastUsedArticles passes null here when the reply has no group for the
        /// requested station.
        /// </summary>
        public static List<LastUsedArticle> Map(IEnumerable<LastUsedArticleDTO> list)
        {
            return list.MapList(Map);
        }

        /// <summary>
        /// A null DTO maps to null rather than an empty object; otherwise each field is copied with
        /// no conversion or defaults, so a property added to either type needs a matching line
        /// here.
        /// </summary>
        public static LastUsedArticle Map(LastUsedArticleDTO asl)
        {
            if (asl == null)
                return null;

            return new LastUsedArticle
            {
                AmountPerPulseStart = asl.AmountPerPulseStart,
                CS10 = asl.CS10,
                CS9 = asl.CS9,
                CS8 = asl.CS8,
                CS7 = asl.CS7,
                CS6 = asl.CS6,
                CS5 = asl.CS5,
                CS4 = asl.CS4,
                CS3 = asl.CS3,
                CS2 = asl.CS2,
                CS1 = asl.CS1,
                InStock = asl.InStock,
                MonitorStatus = asl.MonitorStatus,
                MonitorId = asl.MonitorId,
                NumberOfPersons = asl.NumberOfPersons,
                EstCycleTimeFromExternalSystem = asl.EstCycleTimeFromExternalSystem,
                RiggTime = asl.RiggTime,
                NotActive = asl.NotActive,
                UnitPerPulseFactor = asl.UnitPerPulseFactor,
                OperationsPerUnitAtEnd = asl.OperationsPerUnitAtEnd,
                OperationsPerUnitAtStart = asl.OperationsPerUnitAtStart,
                EstimatedCycleTime = asl.EstimatedCycleTime,
                Notes = asl.Notes,
                ArticleDescription = asl.ArticleDescription,
                ArticleNumber = asl.ArticleNumber,
                Updated = asl.Updated,
                Article_Id = asl.Article_Id,
                LastUsedDate = asl.LastUsedDate,
                PeriodKeyId = asl.PeriodKeyId,
                OperatorStationId = asl.OperatorStationId,
                OrderCount = asl.OrderCount,
                ArticleType = asl.ArticleType
            };
        }

    }
}
