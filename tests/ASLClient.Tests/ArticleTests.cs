/*
 * Exercises ArticleClient against a TestService that serves canned records by route name. The
 * tests cover lookups, filtered and paged queries, order-count updates, batch imports and
 * overridden per-station articles. Most tests share the four-article fixture from Service(), so
 * the expected ids below are traced from its station lists and override flags. Writes are checked
 * through service.Records, which shows what the server holds after each call. One test disposes
 * the server before calling, which pins down the value each method returns when no answer arrives.
 */
using System.Collections.Generic;
using System.Linq;
using ASL.Client;
using SortingOrder = ASL.Services.Articles.Filter.SortingOrder;
using ASL.Services.Services.Articles;
using ASLClient.Entities;
using BRATAFEN.BL.Common.Classes;
using Xunit;

namespace ASLClient.Tests
{
    public class ArticleTests
    {
        /// <summary>
        /// Builds one record for the ArticleGet or OverridenArticleForOs route. CS is a one-element
        /// array that the client exposes as a dictionary keyed from 1, so article 3 reads back
        /// CS[1] as "c3".
        /// </summary>
        static object Art(int id, string number, bool overridden, params int[] stations) => new
        {
            Id = id, Number = number, Description = "D" + id, OperatorStation_Id = stations, Overridden = overridden,
            OrderCount = 1, CS = new[] { "c" + id }
        };

        // Articles 1..4: 1 and 2 at station 100, 3 at 100 and 200, 4 at 200; 2 and 4 overridden.
        static TestService Service() => new TestService(new
        {
            ArticleGet = new[] { Art(1, "A-1", false, 100), Art(2, "A-2", true, 100), Art(3, "B-3", false, 100, 200), Art(4, "A-4", true, 200) },
        });

        static IEnumerable<int> Ids(IEnumerable<Article> articles) => articles.Select(a => a.Id);

        [Fact]
        public void B1_OneArticle()
        {
            using (var service = Service())
            {
                var client = new ArticleClient(service.Url);
                var article = client.GetArticle(3, 0);
                Assert.Equal("B-3", article.Number);
                Assert.Equal("c3", article.CS[1]);
                // Article 4 is listed only at station 200, so the station-scoped lookup finds it
                // there and returns null for station 100.
                Assert.Equal("A-4", client.GetArticle(new List<int> { 200 }, 4, 0).Number);
                Assert.Null(client.GetArticle(new List<int> { 100 }, 4, 0));
                Assert.Null(client.GetArticle(9, 0));
            }
        }

        [Fact]
        public void B2_ArticleQueries()
        {
            using (var service = Service())
            {
                var client = new ArticleClient(service.Url);
                var byNumberDesc = new SortingCriterion<ArticleField> { By = ArticleField.Number, Order = SortingOrder.Desc };
                // Sorted by number descending, the order is B-3, A-4, A-2, A-1. PageNumber 1 with
                // two items per page yields the first two, ids 3 and 4.
                Assert.Equal(new[] { 3, 4 }, Ids(client.GetArticles(new List<int> { 100, 200 }, null, byNumberDesc, new PagerCriterion { PageNumber = 1, ItemsPerPage = 2 })));
                var numberA2 = new List<FilterCriterion<ArticleField>>
                {
                    new StringFilterCriterion<ArticleField> { By = ArticleField.Number, Condition = StringFilterMethod.Equals, Value = "A-2" }
                };
                Assert.Equal(new[] { 2 }, Ids(client.GetArticles(new List<int> { 100, 200 }, numberA2)));
                var id3 = new List<FilterCriterion<ArticleField>>
                {
                    new NumberFilterCriterion<ArticleField> { By = ArticleField.Id, Condition = NumberFilterMethod.Equals, Value = 3 }
                };
                Assert.Equal(new[] { 3 }, Ids(client.GetArticles(100, false, id3, byNumberDesc)));
                // Station 200 holds articles 3 and 4. Station 300 has none and gives an empty
                // list, not the null that a failed call returns.
                Assert.Equal(new[] { 3, 4 }, Ids(client.GetArticles(200)));
                Assert.Empty(client.GetArticles(300));
                Assert.Equal(new[] { 1, 2, 3, 4 }, Ids(client.GetArticlesForOses(new List<int> { 100, 200 })));
            }
        }

        [Fact]
        public void B3_LastUsedArticles()
        {
            var groups = new[]
            {
                new { OperatorStationId = 5, Articles = new[] { new { Article_Id = 1, ArticleNumber = "A-1", OperatorStationId = 5, OrderCount = 3 } } },
                new { OperatorStationId = 6, Articles = new[] { new { Article_Id = 2, ArticleNumber = "A-2", OperatorStationId = 6, OrderCount = 1 },
                    new { Article_Id = 3, ArticleNumber = "B-3", OperatorStationId = 6, OrderCount = 2 } } },
            };
            using (var service = new TestService(new { LastUsedArticles = groups }))
            {
                var client = new ArticleClient(service.Url);
                // Records come back in the order the group lists them, A-2 (count 1) before B-3
                // (count 2), so no sorting by order count takes place. An unknown station gives an
                // empty list.
                Assert.Equal(new[] { "A-2", "B-3" }, client.GetLastUsedArticles(6, null, 0).Select(a => a.ArticleNumber));
                Assert.Equal(3, client.GetLastUsedArticles(5, 10, 0).Single().OrderCount);
                Assert.Empty(client.GetLastUsedArticles(7, null, 0));
            }
        }

        [Fact]
        public void B4_IncreaseOrderCount()
        {
            using (var service = Service())
            {
                var client = new ArticleClient(service.Url);
                Assert.True(client.IncreaseOrderCountForArticle(2));
                Assert.False(client.IncreaseOrderCountForArticle(9));
                // Only article 2's count rises, from 1 to 2. The unknown id 9 returns false and
                // changes no record.
                Assert.Equal(new[] { 1, 2, 1, 1 }, service.Records("ArticleGet").Select(a => (int)a["OrderCount"]));
            }
        }

        static Article New(int id, string number, string description) =>
            new Article { Id = id, Number = number, Description = description, CS = new Dictionary<int, string> { [1] = "n" } };

        [Fact]
        public void B5_ImportArticleBatch()
        {
            using (var service = Service())
            {
                var client = new ArticleClient(service.Url);
                // An article with an existing id is reported as Update and one with id 0 as
                // Insert. The inserted record is appended after the fixture, as the number list
                // below shows.
                var results = client.ImportArticleBatch(new List<Article> { New(2, "A-2x", "changed"), New(0, "N-5", "new") });
                Assert.Equal("Update,Insert", string.Join(",", results.Select(r => r.Operation)));
                // Number is the only field named for import on update, and the returned article
                // carries the new number B-3x.
                var options = new ArticleImportOptions { ExactFieldsToImportWhileUpdate = new List<ArticleField> { ArticleField.Number } };
                results = client.ImportArticleBatch(new List<Article> { New(3, "B-3x", "ignored") }, options);
                Assert.Equal("B-3x", results.Single().Article.Number);
                Assert.Equal(new[] { "A-1", "A-2x", "B-3x", "A-4", "N-5" }, service.Records("ArticleGet").Select(a => (string)a["Number"]));
            }
        }

        [Fact]
        public void B6_OsRelatedArticles()
        {
            var records = new[] { Art(1, "A-1", false, 100), Art(2, "A-2", true, 100), Art(3, "B-3", true, 100), Art(4, "A-4", true, 200) };
            using (var service = new TestService(new { OverridenArticleForOs = records }))
            {
                var client = new ArticleClient(service.Url);
                // Only records that are both at station 100 and overridden are kept. Article 1
                // (not overridden) and article 4 (station 200) drop out, whether they are looked
                // up by id or by number.
                Assert.Equal(new[] { 2, 3 }, Ids(client.GetOsRelatedArticles(100)));
                Assert.Equal("B-3", client.GetOsRelatedArticle(100, 3).Number);
                Assert.Equal(2, client.GetOsRelatedArticle(100, "A-2").Id);
                Assert.Null(client.GetOsRelatedArticle(100, 1));
                Assert.Null(client.GetOsRelatedArticle(100, "A-4"));
            }
        }

        [Fact]
        public void FailedServiceGivesEachCallsFallback()
        {
            // Disposing the service first leaves a URL nothing answers on. Each call below then
            // returns its fallback: null for lookups, queries and imports, false for the count
            // update, and an empty list for last-used articles.
            string url;
            using (var service = Service())
                url = service.Url.Value;
            var client = new ArticleClient(new AslUrl(url));
            Assert.Null(client.GetArticle(1, 0));
            Assert.Null(client.GetArticles(100));
            Assert.Null(client.GetArticlesForOses(new List<int> { 100 }));
            Assert.False(client.IncreaseOrderCountForArticle(1));
            Assert.Null(client.ImportArticleBatch(new List<Article> { New(0, "N", "n") }));
            Assert.Empty(client.GetLastUsedArticles(100, null, 0));
            Assert.Null(client.GetOsRelatedArticles(100));
            Assert.Null(client.GetOsRelatedArticle(100, 2));
            Assert.Null(client.GetOsRelatedArticle(100, "A-2"));
        }

        [Fact]
        public void ArticleMapperRules()
        {
            using (var service = new TestService(new { OverridenArticleForOs = new[] { Art(1, "A-1", true, 100) } }))
            {
                var client = new ArticleClient(service.Url);
                var article = New(0, "N-1", "n");
                article.CS = new Dictionary<int, string> { [1] = "a", [3] = "c" };
                article.GoalCycleTime = System.TimeSpan.FromSeconds(5.5);
                client.ImportArticleBatch(new List<Article> { article });
                // The CS dictionary with keys 1 and 3 is stored as a dense array in which the
                // missing key 2 becomes null. It reads back with keys 1, 2 and 3.
                Assert.Equal(new[] { "a", null, "c" }, service.Records("ArticleGet")[0]["CS"].Select(c => (string)c));
                var stored = client.GetArticle(1, 0);
                Assert.Equal(new[] { 1, 2, 3 }, stored.CS.Keys);
                // GoalCycleTime keeps its fractional seconds through the round trip.
                // DistributionFactor is 0 from the plain lookup but 1 for the overridden station
                // record.
                Assert.Equal(5.5, stored.GoalCycleTime.TotalSeconds);
                Assert.Equal(0, stored.DistributionFactor);
                Assert.Equal(1, client.GetOsRelatedArticles(100).Single().DistributionFactor);
            }
        }
    }
}
