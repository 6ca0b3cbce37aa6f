// Stand-in for the ASL service SDK: the client of changeover times of factory divisions.
using System.Collections.Generic;
using ASL.Abstract.Entities;
using ASL.Services.Services.ChangeOver;

namespace ASL.Client.ChangeOver
{
    public class FactoryDivisionChangeOverTimeClient : ASLClientBase<List<FactoryDivisionChangeOverTime>>
    {
        public FactoryDivisionChangeOverTimeClient(string baseUrl, DataFilter filter, FactoryDivision division, int maxAge) : base(baseUrl, maxAge)
        {
            Arg(filter);
            Arg("FactoryDivision", division);
        }
    }
}
