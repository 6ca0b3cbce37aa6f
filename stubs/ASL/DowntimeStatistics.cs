// Stand-in for the ASL service SDK: the client of downtime statistics.
using System.Collections.Generic;
using ASL.Client;
using ASL.Services.Services.DowntimeOccasion;

namespace ASL
{
    public class DowntimeStatisticsClient : ASLClientBase<List<DowntimeStatisticsDTO>>
    {
        public DowntimeStatisticsClient(string baseUrl, DataFilter filter, int maxAge, string dtTypeIds) : base(baseUrl, maxAge)
        {
            Arg(filter);
            Arg("DTType_Id", dtTypeIds);
        }
    }
}
