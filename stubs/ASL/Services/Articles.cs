// Stand-in for the ASL service SDK: article queries, imports and order counts, last used articles,
// article, scrap and product changeover statistics, and the conditions of article filters.
using System;
using System.Collections.Generic;
using ASL.Client;
using ASL.Services.Articles;
using ASL.Services.Articles.Filter;
using ASL.Services.Articles.Services.Article;
using ASL.Services.Services.OverallStatistics;
using ASL.Services.Services.ScrapType;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;

namespace ASL.Services.Services.Articles
{
    /// <summary>Condition of an article filter on a number field.</summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum NumberFilterMethod
    {
        Equals
    }

    /// <summary>Condition of an article filter on a text field.</summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StringFilterMethod
    {
        Equals
    }

    /// <summary>An article last used on an operator station; times in seconds.</summary>
    public class LastUsedArticleDTO
    {
        public int Article_Id { get; set; }
        public string ArticleNumber { get; set; }
        public string ArticleDescription { get; set; }
        public int? ArticleType { get; set; }
        public int OperatorStationId { get; set; }
        public long? PeriodKeyId { get; set; }
        public DateTime? LastUsedDate { get; set; }
        public DateTime? Updated { get; set; }
        public int OrderCount { get; set; }
        public bool NotActive { get; set; }
        public string Notes { get; set; }
        public double? InStock { get; set; }
        public int? MonitorId { get; set; }
        public int? MonitorStatus { get; set; }
        public int? NumberOfPersons { get; set; }
        public double? EstimatedCycleTime { get; set; }
        public double? EstCycleTimeFromExternalSystem { get; set; }
        public double? RiggTime { get; set; }
        public double? AmountPerPulseStart { get; set; }
        public double? UnitPerPulseFactor { get; set; }
        public double? OperationsPerUnitAtStart { get; set; }
        public double? OperationsPerUnitAtEnd { get; set; }
        public string CS1 { get; set; }
        public string CS2 { get; set; }
        public string CS3 { get; set; }
        public string CS4 { get; set; }
        public string CS5 { get; set; }
        public string CS6 { get; set; }
        public string CS7 { get; set; }
        public string CS8 { get; set; }
        public string CS9 { get; set; }
        public string CS10 { get; set; }
    }

    /// <summary>The articles last used on one operator station.</summary>
    public class LastUsedArticlesDTO
    {
        public int OperatorStationId { get; set; }
        public List<LastUsedArticleDTO> Articles { get; set; }
    }

    /// <summary>The articles of one operator station, with the settings it overrides.</summary>
    public class OperatorStationArticlesDTO
    {
        public List<OverridenArticleDTO> Articles { get; set; }
    }

    /// <summary>The articles of the asked operator stations, one group per station.</summary>
    public class OverridenArticlesForOsDTO
    {
        public List<OperatorStationArticlesDTO> OperatorStations { get; set; }
    }

    /// <summary>How many records a write changed.</summary>
    public class RowsAffectedDTO
    {
        public int RowsAffected { get; set; }
    }

    /// <summary>Changeovers of one type to a product; times in seconds.</summary>
    public class ProductChangeover
    {
        public int Id { get; set; }
        public string Type { get; set; }
        public double Total { get; set; }
        public int Count { get; set; }
        public double Average { get; set; }
        public double Shortest { get; set; }
        public double Longest { get; set; }
    }

    /// <summary>Changeovers to a product on a place, per type; goals in seconds.</summary>
    public class ProductChangeoverStatistics
    {
        public int ProdPlace_Id { get; set; }
        public string Product { get; set; }
        public double? Goal { get; set; }
        public double? AccumulatedGoal { get; set; }
        public List<ProductChangeover> Types { get; set; }
    }

    /// <summary>
    /// Article query: the criteria go in the body (POST); the service answers the selected
    /// articles, which this client hands out as an ArticleFilterResult.
    /// </summary>
    public class ArticleGetClient : ASLClientBase<ArticleFilterResult>
    {
        private readonly IEnumerable<FilterCriterion<ArticleField>> filters;
        private readonly SortingCriterion<ArticleField> sorting;
        private readonly PagerCriterion pager;

        public ArticleGetClient(string baseUrl, int articleId, int maxAge) : base(baseUrl, maxAge)
        {
            Arg("Id", articleId);
        }

        public ArticleGetClient(string baseUrl, IList<int> operatorStationIds, int articleId, int maxAge) : base(baseUrl, maxAge)
        {
            Arg("OperatorStation_Id", operatorStationIds);
            Arg("Id", articleId);
        }

        public ArticleGetClient(string baseUrl, IList<int> operatorStationIds, IEnumerable<FilterCriterion<ArticleField>> filters,
            SortingCriterion<ArticleField> sorting, PagerCriterion pager, int maxAge) : base(baseUrl, maxAge)
        {
            Arg("OperatorStation_Id", operatorStationIds);
            this.filters = filters;
            this.sorting = sorting;
            this.pager = pager;
        }

        public ArticleGetClient(string baseUrl, int operatorStationId, bool fromActiveOrdersOnly, IEnumerable<FilterCriterion<ArticleField>> filters,
            SortingCriterion<ArticleField> sorting, PagerCriterion pager, int maxAge) : base(baseUrl, maxAge)
        {
            Arg("OperatorStation_Id", operatorStationId);
            Arg("FromActiveOrdersOnly", fromActiveOrdersOnly);
            this.filters = filters;
            this.sorting = sorting;
            this.pager = pager;
        }

        protected override object Body() => new { Filters = filters, Sorting = sorting, Pager = pager };

        protected override ArticleFilterResult ReadData(JToken data)
        {
            if (data == null || data.Type == JTokenType.Null) return null;
            return new ArticleFilterResult { Articles = data.ToObject<List<ArticleDetailedDTO>>() };
        }
    }

    /// <summary>The articles of one operator station, queried like ArticleGetClient.</summary>
    public class OverridenArticleForOsClient : ASLClientBase<OverridenArticlesForOsDTO>
    {
        private readonly IEnumerable<FilterCriterion<ArticleField>> filters;
        private readonly SortingCriterion<ArticleField> sorting;
        private readonly PagerCriterion pager;

        public OverridenArticleForOsClient(string baseUrl, int operatorStationId, bool fromActiveOrdersOnly, IEnumerable<FilterCriterion<ArticleField>> filters,
            SortingCriterion<ArticleField> sorting, PagerCriterion pager, int maxAge) : base(baseUrl, maxAge)
        {
            Arg("OperatorStation_Id", operatorStationId);
            Arg("FromActiveOrdersOnly", fromActiveOrdersOnly);
            this.filters = filters;
            this.sorting = sorting;
            this.pager = pager;
        }

        protected override object Body() => new { Filters = filters, Sorting = sorting, Pager = pager };

        protected override OverridenArticlesForOsDTO ReadData(JToken data)
        {
            if (data == null || data.Type == JTokenType.Null) return null;
            var station = new OperatorStationArticlesDTO { Articles = data.ToObject<List<OverridenArticleDTO>>() };
            return new OverridenArticlesForOsDTO { OperatorStations = new List<OperatorStationArticlesDTO> { station } };
        }
    }

    /// <summary>Inserts new articles (Id 0) and updates existing ones; one result per article.</summary>
    public class ArticlesBatchImportClient : ASLClientBase<List<ArticleImportResultDTO>>
    {
        private readonly List<ArticleDetailedDTO> articles;
        private readonly ArticleImportOptions options;

        public ArticlesBatchImportClient(string baseUrl, List<ArticleDetailedDTO> articles, ArticleImportOptions options = null) : base(baseUrl)
        {
            this.articles = articles;
            this.options = options;
        }

        protected override object Body() => new { Articles = articles, Options = options };
    }

    /// <summary>Counts one more order for an article (POST).</summary>
    public class ArticlesIncreaseOrderCountClient : ASLClientBase<RowsAffectedDTO>
    {
        public ArticlesIncreaseOrderCountClient(string baseUrl, int articleId) : base(baseUrl)
        {
            Arg("Article_Id", articleId);
        }
    }

    public class ArticleStatisticsClient : ASLClientBase<List<ArticleStatistics>>
    {
        public ArticleStatisticsClient(string baseUrl, DataFilter filter, int maxAge, List<OrderStatisticsField> fields) : base(baseUrl, maxAge)
        {
            Arg(filter);
            Arg("Fields", fields);
        }
    }

    public class ScrapByArticlesClient : ASLClientBase<List<ScrapByArticle>>
    {
        public ScrapByArticlesClient(string baseUrl, DataFilter filter, int maxAge) : base(baseUrl, maxAge)
        {
            Arg(filter);
        }
    }
}
