// Stand-in for the ASL service SDK: the client of what each factory division has data for.
using System;
using System.Collections.Generic;
using ASL.Services.Services.FactoryStructure;

namespace ASL.Client.FactoryStructure
{
    public class FactoryDivisionConnectionsClient : ASLClientBase<List<FactoryDivisionConnections>>
    {
        /// <summary>The division kind may be any factory division enum; it is sent by name.</summary>
        public FactoryDivisionConnectionsClient(string baseUrl, DataFilter filter, Enum division, int maxAge) : base(baseUrl, maxAge)
        {
            Arg(filter);
            Arg("FactoryDivision", division);
        }
    }
}
