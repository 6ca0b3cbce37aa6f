/*
 * Converts per-operator-station article attributes between the service DTO and the shared class in
 * both directions. It reuses ArticleMapper for the 1-based CS dictionary conversion and
 * ArticleDocumentMapper for the attached document, and carries time spans across as total seconds.
 * ArticleMapper calls into this mapper for an article's OSesAttributes, so the article and
 * attribute conversions nest in both directions.
 */
using ASL.Services.Articles;
using BRATAFEN.BL.Common.Classes;
using System.Collections.Generic;

namespace ASLClient.Mapper
{
    public static class ArticleOperatorStationAttributeMapper
    {
        /// <summary>
        /// A null DTO gives null; a null goal or changeover time becomes TimeSpan.Zero, so a round
        /// trip turns a missing time into an explicit zero.
        /// </summary>
        public static ArticleOperatorStationAttribute Map(ArticleOperatorStationAttributesDTO asl)
        {
            if (asl == null) return null;
            // A null Document in the DTO becomes an empty document rather than null, because
            // ArticleDocumentMapper.Map returns a new instance for null input; a null CS array
            // throws in MapCS.
            return new ArticleOperatorStationAttribute()
            {
                Article_Id = asl.Article_Id,
                OperatorStation_Id = asl.OperatorStation_Id,
                OperatorStationName = asl.OperatorStationName,
                Notes = asl.Notes,
                GoalCycleTime = System.TimeSpan.FromSeconds(asl.GoalCycleTime?.TotalSeconds ?? 0.0),
                ChangeoverTime = System.TimeSpan.FromSeconds(asl.ChangeoverTime?.TotalSeconds ?? 0.0),
                NumberOfPersons = asl.NumberOfPersons,
                AmountPerPulseStart = asl.AmountPerPulseStart,
                AmountPerPulseEnd = asl.AmountPerPulseEnd,
                ScrappedAmountPerPulse = asl.ScrappedAmountPerPulse,
                ScrappedAmountUnitName = asl.ScrappedAmountUnitName,
                MaterialCostPerUnit = asl.MaterialCostPerUnit,
                CS = ArticleMapper.MapCS(asl.CS),
                DistributionFactor = asl.DistributionFactor,
                Document = ArticleDocumentMapper.Map(asl.Document)
            };
        }

        public static List<ArticleOperatorStationAttribute> Map(IEnumerable<ArticleOperatorStationAttributesDTO> list)
        {
            // A null list stays null rather than becoming an empty list.
            if(list == null) return null;
            return list.MapList(Map);
        }

        public static ArticleOperatorStationAttributesDTO MapToAsl(ArticleOperatorStationAttribute attr)
        {
            if (attr == null) return null;
            // Here a null Document stays null, but a null CS dictionary throws inside
            // ArticleMapper.MapCSToAsl, so callers must provide at least an empty dictionary.
            return new ArticleOperatorStationAttributesDTO
            {
                Article_Id = attr.Article_Id,
                OperatorStation_Id = attr.OperatorStation_Id,
                OperatorStationName = attr.OperatorStationName,
                Notes = attr.Notes,
                GoalCycleTime = ASL.Abstract.Entities.TimeSpan.FromSeconds(attr.GoalCycleTime.TotalSeconds),
                ChangeoverTime = ASL.Abstract.Entities.TimeSpan.FromSeconds(attr.ChangeoverTime.TotalSeconds),
                NumberOfPersons = attr.NumberOfPersons,
                AmountPerPulseStart = attr.AmountPerPulseStart,
                AmountPerPulseEnd = attr.AmountPerPulseEnd,
                ScrappedAmountPerPulse = attr.ScrappedAmountPerPulse,
                ScrappedAmountUnitName = attr.ScrappedAmountUnitName,
                MaterialCostPerUnit = attr.MaterialCostPerUnit,
                CS = ArticleMapper.MapCSToAsl(attr.CS),
                DistributionFactor = attr.DistributionFactor,
                Document = ArticleDocumentMapper.MapToAsl(attr.Document)
            };
        }

        public static List<ArticleOperatorStationAttributesDTO> MapToAsl(IEnumerable<ArticleOperatorStationAttribute> list)
        {
            // A null list stays null; each attribute goes through the single-item MapToAsl.
            if (list == null) return null;
            return list.MapList(MapToAsl);
        }
    }
}
