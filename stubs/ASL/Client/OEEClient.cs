// Stand-in for the ASL service SDK: OEE figures of production places.
using System.Collections.Generic;
using ASL.Services.Services.OEE;

namespace ASL.Client
{
    public class OEEClient : ASLClientBase<List<OEEDTO>>
    {
        public OEEClient(string baseUrl, string prodPlaceIds, string period, int maxAge) : base(baseUrl, maxAge)
        {
            Arg("ProdPlace_Id", prodPlaceIds);
            Arg("Period", period);
        }

        public OEEClient(string baseUrl, DataFilter filter, int maxAge, bool withTitle) : base(baseUrl, maxAge)
        {
            Arg(filter);
            Arg("WithTitle", withTitle);
        }
    }
}
