// Stand-in for the ASL service SDK: the client of the articles last used on operator stations.
using System.Collections.Generic;
using ASL.Services.Services.Articles;

namespace ASL.Client.Articles
{
    /// <summary>One group per operator station, each with the articles last used there.</summary>
    public class LastUsedArticlesClient : ASLClientBase<List<LastUsedArticlesDTO>>
    {
        public LastUsedArticlesClient(string baseUrl, string operatorStationIds, string articleType, int? count, int maxAge) : base(baseUrl, maxAge)
        {
            Arg("OperatorStationId", operatorStationIds);
            Arg("Type", articleType);
            Arg("Count", count);
        }
    }
}
