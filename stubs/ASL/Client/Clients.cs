// Stand-in for the ASL service SDK: service version, factory structure, station, order, period,
// production place and downtime type group clients, and the enums their callers pass.
using System.Collections.Generic;
using System.Linq;
using ASL.Client.Auth;
using ASL.Services.Services.DowntimeTypeGroup;
using ASL.Services.Services.FactoryStructure.Nodes;
using ASL.Services.Services.OperatorStationInfo;
using ASL.Services.Services.OrderInfo;
using ASL.Services.Services.PeriodDates;
using ASL.Services.Services.ProdPlaceStatus;
using ASL.Services.Services.ProductionPlace;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;

namespace ASL.Client
{
    /// <summary>Condition of an article filter on a yes/no field.</summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum BooleanFilterMethod
    {
        IsTrue
    }

    /// <summary>Access level of a downtime type; callers cast their level numbers to it.</summary>
    public enum DtTypeAccessLevel
    {
    }

    /// <summary>Version of the service and the database it runs on.</summary>
    public class ASLVersionDTO
    {
        public string CurrentVersion { get; set; }
        public string DBServerName { get; set; }
        public string DBName { get; set; }
    }

    public class ASLVersionClient : ASLClientBase<ASLVersionDTO>
    {
        public ASLVersionClient(string baseUrl) : base(baseUrl)
        {
        }
    }

    public class DTTypeGroupClient : ASLClientBase<List<DowntimeTypeGroupDTO>>
    {
        /// <summary>Group id "0" asks for every group.</summary>
        public DTTypeGroupClient(string groupIds, string baseUrl, int maxAge) : base(baseUrl, maxAge)
        {
            if (groupIds != "0") Arg("DTTypeGroup_Id", groupIds);
        }
    }

    public class FactoryStructureClient : ASLClientBase<List<SiteNode>>
    {
        public FactoryStructureClient(string baseUrl, int maxAge = 0) : base(baseUrl, maxAge)
        {
        }
    }

    public class OperatorStationInfoClient : ASLClientBase<List<OperatorStationCollectionInfoDTO>>
    {
        /// <summary>Station id "0" asks for every station.</summary>
        public OperatorStationInfoClient(string baseUrl, string operatorStationIds, int maxAge = 0) : base(baseUrl, maxAge)
        {
            if (operatorStationIds != "0") Arg("OperatorStation_Id", operatorStationIds);
        }

        /// <summary>The service answers one collection that holds all the stations asked for.</summary>
        protected override List<OperatorStationCollectionInfoDTO> ReadData(JToken data)
        {
            var collections = base.ReadData(data);
            if (collections == null || collections.Count == 0) return collections;
            return new List<OperatorStationCollectionInfoDTO>
            {
                new OperatorStationCollectionInfoDTO
                {
                    ProdPlaceIDs = string.Join(",", collections.Select(c => c.ProdPlaceIDs).Where(ids => !string.IsNullOrEmpty(ids))),
                    OperatorStations = collections.SelectMany(c => c.OperatorStations ?? new List<OperatorStationInfoDTO>()).ToList()
                }
            };
        }
    }

    public class OrderInfoClient : ASLClientBase<List<OrderInfoDTO>>
    {
        public OrderInfoClient(string baseUrl, string prodPlaceIds, int maxAge = 0) : base(baseUrl, maxAge)
        {
            Arg("ProdPlace_Id", prodPlaceIds);
        }
    }

    public class OrderInfoDetailedClient : ASLClientBase<List<OrderInfoDetailedDTO>>
    {
        public OrderInfoDetailedClient(string baseUrl, string prodPlaceIds, int maxAge = 0) : base(baseUrl, maxAge)
        {
            Arg("ProdPlace_Id", prodPlaceIds);
        }
    }

    public class PeriodDatesClient : ASLClientBase<List<PeriodDatesDTO>>
    {
        public PeriodDatesClient(string baseUrl, string prodPlaceIds, string period, int maxAge) : base(baseUrl, maxAge)
        {
            Arg("ProdPlace_Id", prodPlaceIds);
            Arg("Period", period);
        }

        public PeriodDatesClient(string baseUrl, DataFilter filter, string period, int maxAge = 0) : base(baseUrl, maxAge)
        {
            Arg(filter);
            Arg("Period", period);
        }
    }

    public class ProdPlaceClient : ASLClientBase<List<ProdPlace>>
    {
        public ProdPlaceClient(string baseUrl, string prodPlaceIds, int maxAge = 0, AslClientAuth auth = null) : base(baseUrl, maxAge, auth)
        {
            Arg("ProdPlace_Id", prodPlaceIds);
        }
    }

    public class ProdPlaceStatusClient : ASLClientBase<List<ProdPlaceStatusDTO>>
    {
        public ProdPlaceStatusClient(string baseUrl, string prodPlaceIds, bool withTitle, int maxAge) : base(baseUrl, maxAge)
        {
            Arg("ProdPlace_Id", prodPlaceIds);
            Arg("WithTitle", withTitle);
        }
    }
}
