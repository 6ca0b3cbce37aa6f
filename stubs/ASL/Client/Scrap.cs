// Stand-in for the ASL service SDK: the client of scrap statistics.
using System.Collections.Generic;
using ASL.Services.Services.ScrapType;

namespace ASL.Client.Scrap
{
    public class ScrapStatisticsClient : ASLClientBase<List<ScrapStatisticsDTO>>
    {
        public ScrapStatisticsClient(string baseUrl, DataFilter filter, int maxAge) : base(baseUrl, maxAge)
        {
            Arg(filter);
        }
    }
}
