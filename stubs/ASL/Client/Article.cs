// Stand-in for the ASL service SDK: the client of product changeover statistics.
using System.Collections.Generic;
using ASL.Services.Services.Articles;

namespace ASL.Client.Article
{
    public class ProductChangeoverClient : ASLClientBase<List<ProductChangeoverStatistics>>
    {
        public ProductChangeoverClient(string baseUrl, DataFilter filter, int maxAge = 0) : base(baseUrl, maxAge)
        {
            Arg(filter);
        }
    }
}
