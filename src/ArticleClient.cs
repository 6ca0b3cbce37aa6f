/*
 * Fetches articles, last-used articles and order-count updates from the ASL service and maps the
 * replies into the local Article types. Each public method builds a request object around the
 * stored aslUrl, sends it through the inherited RequestAslClient, mostly as POST, and converts the
 * reply with Map extensions. The station-related lookups share one private chain: a public
 * overload may build a filter, GetOSRelatedArticlesData puts an Overridden-is-true criterion in
 * front of it, and GetOverridenArticlesForOs sends the request and reads the articles of the first
 * station in the reply.
 */
using ASL.Client;
using ASL.Client.Articles;
using ASL.Services.Services.Articles;
using ASLClient.Entities;
using ASLClient.Mapper;
using BRATAFEN.BL.Common.Classes;
using System.Collections.Generic;
using System.Linq;

namespace ASLClient
{
    public class ArticleClient : BaseClient
    {
        public ArticleClient(AslUrl aslUrl)
            : base(aslUrl)
        { }
        /// <summary>
        /// Only the first article is kept; a null result or null Articles list short-circuits the
        /// whole chain to null before Map is reached.
        /// </summary>
        private Article GetFirstArticleFromData(ASL.Services.Articles.ArticleFilterResult data)
        {
            return data?.Articles?.FirstOrDefault().Map();
        }
        /// <summary>
        /// A null reply or null article list gives null; the station-list overload below works the
        /// same way but limits the lookup to those stations.
        /// </summary>
        public Article GetArticle(int articleId, int maxAge)
        {
            var data = this.RequestAslClient(
                new ArticleGetClient(this.aslUrl, articleId, maxAge),
                HttpMethod.Post);
            return GetFirstArticleFromData(data);
        }
        public Article GetArticle(IList<int> operatorStationIds, int articleId, int maxAge)
        {
            var data = this.RequestAslClient(
                new ArticleGetClient(this.aslUrl, operatorStationIds, articleId, maxAge),
                HttpMethod.Post);
            return GetFirstArticleFromData(data);
        }
        /// <summary>
        /// Filter, sort and pager criteria go through MapToAsl before sending. Because of the
        /// parentheses, a null reply makes ?.Articles null and that null list is still passed to
        /// Map.
        /// </summary>
        public List<Article> GetArticles(
                IList<int> operatorStationIds = null,
                IEnumerable<FilterCriterion<ArticleField>> filters = null,
                SortingCriterion<ArticleField> sortBy = null,
                PagerCriterion pageBy = null,
                int maxAge = 0)
        {
            return
                (this.RequestAslClient(
                    new ArticleGetClient(
                        this.aslUrl, operatorStationIds,
                        filters.MapToAsl(),
                        sortBy.MapToAsl(),
                        pageBy.MapToAsl(),
                        maxAge),
                    HttpMethod.Post)?.
                Articles).Map();
        }
        /// <summary>
        /// Single-station variant; fromActiveOrdersOnly is forwarded unchanged to the request
        /// object.
        /// </summary>
        public List<Article> GetArticles(
                int operatorStationId,
                bool fromActiveOrdersOnly = false,
                IList<FilterCriterion<ArticleField>> filters = null,
                SortingCriterion<ArticleField> sortBy = null,
                PagerCriterion pageBy = null,
                int maxAge = 0)
        {
            return
                (this.RequestAslClient(
                    new ArticleGetClient(
                        this.aslUrl,
                        operatorStationId,
                        fromActiveOrdersOnly,
                        filters.MapToAsl(),
                        sortBy.MapToAsl(),
                        pageBy.MapToAsl(),
                        maxAge),
                    HttpMethod.Post)?.
                Articles).Map();
        }
        /// <summary>
        /// Sent as GET with the station id as a string and the literal "All"; count is forwarded
        /// even when null. The reply holds per-station groups and only the first group whose
        /// OperatorStationId equals osId is used, so a null reply or no matching group hands null
        /// to LastUsedArticleMapper.Map.
        /// </summary>
        public List<LastUsedArticle> GetLastUsedArticles(int osId, int? count, int maxAge)
        {
            var data = this.RequestAslClient(
                new LastUsedArticlesClient(
                    this.aslUrl, osId.ToString(), "All", count, maxAge),
                HttpMethod.Get)?.
                FirstOrDefault(art => art.OperatorStationId == osId)?.
                Articles;
            return LastUsedArticleMapper.Map(data);
        }
        /// <summary>
        /// A null reply and zero affected rows both give false.
        /// </summary>
        public bool IncreaseOrderCountForArticle(int articleId)
        {
            var data = this.RequestAslClient(
                new ArticlesIncreaseOrderCountClient(aslUrl, articleId),
                HttpMethod.Post);

            return data != null && data.RowsAffected > 0;
        }
        /// <summary>
        /// The options-taking request constructor is used only when options is given. Articles are
        /// mapped to ASL form in both cases and the per-article import results are mapped back.
        /// </summary>
        public List<ArticleImportResult> ImportArticleBatch(List<Article> data, ArticleImportOptions options = null)
        {
            var client = options != null ?
                new ArticlesBatchImportClient(aslUrl, data.MapToAsl(), options.MapToAsl()) :
                new ArticlesBatchImportClient(aslUrl, data.MapToAsl());
            
            var response = RequestAslClient(client, HttpMethod.Post);
            return response.Map();
        }
        /// <summary>
        /// Same as GetArticles with only station ids, leaving filters, sorting and paging null and
        /// maxAge 0.
        /// </summary>
        public List<Article> GetArticlesForOses(List<int> osIds)
        {
            return GetArticles(osIds);
        }
        /// <summary>
        /// Only the first operator station of the reply is read; a null reply, null station list or
        /// empty list yields null.
        /// </summary>
        private List<Article> GetOverridenArticlesForOs(
                        int operatorStationId,
                        bool fromActiveOrdersOnly = false,
                        IList<FilterCriterion<ArticleField>> filters = null,
                        SortingCriterion<ArticleField> sortBy = null,
                        PagerCriterion pageBy = null,
                        int maxAge = 0)
        {
            var aslModel = new OverridenArticleForOsClient(
                this.aslUrl,
                operatorStationId,
                fromActiveOrdersOnly,
                filters.MapToAsl(),
                sortBy.MapToAsl(),
                pageBy.MapToAsl(),
                maxAge);

            var response = RequestAslClient(aslModel, HttpMethod.Post);
            return response?.OperatorStations?.FirstOrDefault()?.Articles.Map();
        }
        /// <summary>
        /// The Overridden-is-true criterion always comes first and caller criteria are appended
        /// after it; sorting and paging stay null and maxAge 0.
        /// </summary>
        private List<Article> GetOSRelatedArticlesData(
                        int osId,
                        bool fromActiveOrdersOnly = false,
                        List<FilterCriterion<ArticleField>> filterCriteria = null)
        {
            var filter = new List<FilterCriterion<ArticleField>>();
            filter.Add(new BooleanFilterCriterion<ArticleField>()
            {
                By = ArticleField.Overridden,
                Condition = BooleanFilterMethod.IsTrue
            });
            if (filterCriteria != null)
            {
                filter.AddRange(filterCriteria);
            }
            return GetOverridenArticlesForOs(osId, fromActiveOrdersOnly, filter);
        }
        public List<Article> GetOsRelatedArticles(
                                int osId,
                                bool fromActiveOrdersOnly = false)
        {
            return GetOSRelatedArticlesData(osId, fromActiveOrdersOnly);
        }
        /// <summary>
        /// Filters the station's overridden articles on Id equal to articleId and returns the
        /// first, or null when the list is null or empty.
        /// </summary>
        public Article GetOsRelatedArticle(int osId, int articleId)
        {
            var filter = new List<FilterCriterion<ArticleField>>();
            filter.Add(new NumberFilterCriterion<ArticleField>()
            {
                By = ArticleField.Id,
                Condition = NumberFilterMethod.Equals,
                Value = articleId
            });
            var data = GetOSRelatedArticlesData(osId, filterCriteria: filter);
            return data?.FirstOrDefault();
        }
        /// <summary>
        /// Same as the id overload, filtering on Number with StringFilterMethod.Equals.
        /// </summary>
        public Article GetOsRelatedArticle(int osId, string articleNo)
        {
            var filter = new List<FilterCriterion<ArticleField>>();
            filter.Add(new StringFilterCriterion<ArticleField>()
            {
                By = ArticleField.Number,
                Condition = StringFilterMethod.Equals,
                Value = articleNo
            });
            var data = GetOSRelatedArticlesData(osId, filterCriteria: filter);
            return data?.FirstOrDefault();
        }
    }
}
