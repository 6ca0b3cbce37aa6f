// Stand-in for the ASL service SDK: the article model (fields, per-station attributes, file types,
// query result, import options and results).
using System;
using System.Collections.Generic;
using ASL.Services.Articles.Services.Article;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace ASL.Services.Articles
{
    /// <summary>An article field that queries filter and sort on and imports name; sent by name.</summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum ArticleField
    {
        Id,
        Number,
        Overridden
    }

    /// <summary>File type of an article document.</summary>
    public class FileType
    {
        public string Extension { get; set; }
        public string MimeType { get; set; }
    }

    /// <summary>Settings of an article that one operator station overrides.</summary>
    public class ArticleOperatorStationAttributesDTO
    {
        public int Article_Id { get; set; }
        public int OperatorStation_Id { get; set; }
        public string OperatorStationName { get; set; }
        public string Notes { get; set; }
        public TimeSpan? GoalCycleTime { get; set; }
        public TimeSpan? ChangeoverTime { get; set; }
        public int NumberOfPersons { get; set; }
        public double AmountPerPulseStart { get; set; }
        public double AmountPerPulseEnd { get; set; }
        public double ScrappedAmountPerPulse { get; set; }
        public string ScrappedAmountUnitName { get; set; }
        public double MaterialCostPerUnit { get; set; }
        public string[] CS { get; set; }
        public int DistributionFactor { get; set; }
        public ArticleDocument Document { get; set; }
    }

    /// <summary>An article as one operator station sees it, with its overridden settings.</summary>
    public class OverridenArticleDTO
    {
        public int Id { get; set; }
        public string Number { get; set; }
        public string Description { get; set; }
        public string Notes { get; set; }
        public bool notActive { get; set; }
        public DateTime? Updated { get; set; }
        public int Sort { get; set; }
        public TimeSpan? GoalCycleTime { get; set; }
        public TimeSpan? ChangeoverTime { get; set; }
        public int NumberOfPersons { get; set; }
        public double AmountPerPulseStart { get; set; }
        public double AmountPerPulseEnd { get; set; }
        public double ScrappedAmountPerPulse { get; set; }
        public string ScrappedAmountUnitName { get; set; }
        public double MaterialCostPerUnit { get; set; }
        public string[] CS { get; set; }
        public int? DistributionFactor { get; set; }
        public ArticleDocument Document { get; set; }
    }

    /// <summary>The articles an article query selected.</summary>
    public class ArticleFilterResult
    {
        public List<ArticleDetailedDTO> Articles { get; set; }
    }

    /// <summary>How an import treats existing articles; null flags leave the service default.</summary>
    public class ArticleImportOptions
    {
        public bool IgnoreOSAttributes { get; set; }
        public List<ArticleField> ExactFieldsToImportWhileUpdate { get; set; }
        public bool? AllowDuplicates { get; set; }
        public bool? UpdateSentOSConnectionsOnly { get; set; }
    }

    /// <summary>
    /// Outcome of importing one article. Operation: 1 insert, 2 update, 3 skipped (no changes);
    /// ArticleSuccess: 1 success, 2 and above a kind of failure.
    /// </summary>
    public class ArticleImportResultDTO
    {
        public ArticleDetailedDTO Article { get; set; }
        public List<ArticleField> ArticleFaultyFields { get; set; }
        public int ArticleSuccess { get; set; }
        public int Operation { get; set; }
        public int RowsAffected { get; set; }
    }
}
