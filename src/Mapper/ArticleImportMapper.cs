/*
 * Maps article import types across the local/service boundary. Options go to the ASL service
 * contract through MapToAsl, and results come back through ArticleImportResultMapper.Map. Each
 * list overload hands its items one by one to the single-item method through MapList.
 */
using System.Linq;
using System.Collections.Generic;
using BRATAFEN.BL.Common.Classes;
using openASL = ASL.Services.Articles;
using BRATAFEN.BL.Common.Extensions;
using ASLClient.Entities;

namespace ASLClient.Mapper
{
    /// <summary>
    /// Converts local import options into the service contract type; null input gives null output.
    /// </summary>
    public static class ArticleImportOptionsMapper
    {
        public static openASL.ArticleImportOptions MapToAsl(this ArticleImportOptions options)
        {
            if (options == null) return null;
            
            return new openASL.ArticleImportOptions
            {
                AllowDuplicates = options.AllowDuplicates,
                ExactFieldsToImportWhileUpdate = options.ExactFieldsToImportWhileUpdate.Select<BRATAFEN.BL.Common.Classes.ArticleField, openASL.ArticleField>(field => field).ToList(),
                IgnoreOSAttributes = options.IgnoreOSAttributes,
                UpdateSentOSConnectionsOnly = options.UpdateSentOSConnectionsOnly
            };
        }

        /// <summary>
        /// Null input gives null rather than an empty list, so callers have to check for null.
        /// </summary>
        public static List<ASL.Services.Articles.ArticleImportOptions> MapToAsl(IEnumerable<ArticleImportOptions> list)
        {
            if (list == null) return null;

            // The method group resolves to the single-item MapToAsl, so each null item maps to
            // null.
            return list.MapList(MapToAsl);
        }
    }

    public static class ArticleImportResultMapper
    {
        public static ArticleImportResult Map(openASL.ArticleImportResultDTO asl)
        {
            if (asl == null) return null;

            return new ArticleImportResult
            {
                Article = ArticleMapper.Map(asl.Article),
                ArticleFaultyFields = asl.ArticleFaultyFields.MapList<openASL.ArticleField, BRATAFEN.BL.Common.Classes.ArticleField>(field => field),
                ArticleSuccess = (SuccessState)asl.ArticleSuccess,
                Operation = (OperationType)asl.Operation,
                RowsAffected = asl.RowsAffected
            };
        }

        /// <summary>
        /// As an extension method, this can be called directly on any sequence of result DTOs. A
        /// null sequence gives null, not an empty list.
        /// </summary>
        public static List<ArticleImportResult> Map(this IEnumerable<openASL.ArticleImportResultDTO> list)
        {
            if (list == null) return null;

            return list.MapList(Map);
        }
    }
}
