// Stand-in for the ASL service SDK: the client of the number of uncoded downtimes per place.
using System.Collections.Generic;

namespace ASL.Client.ParameterBuilders
{
    /// <summary>Number of uncoded downtimes of one production place.</summary>
    public class UncodedDTOCountDTO
    {
        public int ProdPlace_Id { get; set; }
        public long Count { get; set; }
    }

    public class UncodedDTOCountClient : ASLClientBase<List<UncodedDTOCountDTO>>
    {
        public UncodedDTOCountClient(string baseUrl, string prodPlaceIds, int maxAge) : base(baseUrl, maxAge)
        {
            Arg("ProdPlace_Id", prodPlaceIds);
        }
    }
}
