// Stand-in for the ASL service SDK: order attribute (CS) usage and history of operator stations, and their clients.
using System;
using System.Collections.Generic;
using ASL.Services.Services.OrderCs;

namespace ASL.Services.Services.OrderCs
{
    /// <summary>One value of an order attribute; Updated is a local time of the station's time zone.</summary>
    public class CSValue
    {
        public long? Order_Id { get; set; }
        public DateTime Updated { get; set; }
        public string Value { get; set; }
    }

    /// <summary>Which order attributes a station uses: UsedCS[i] is CS(i+1).</summary>
    public class OperatorStationUsedOrderCsDTO
    {
        public int OperatorStation_Id { get; set; }
        public bool[] UsedCS { get; set; }
    }

    /// <summary>The order attribute values of a station's current order, with the station's time zone.</summary>
    public class OrderCSHistoricalValuesDTO
    {
        public int OperatorStation_Id { get; set; }
        public long? CurrentOrder_Id { get; set; }
        public string TimeZoneId { get; set; }
        public int? UtcOffsetSeconds { get; set; }
        public CSValue[] Values { get; set; }
    }
}

namespace ASL.Client
{
    public class OrdersCsHistoryClient : ASLClientBase<List<OrderCSHistoricalValuesDTO>>
    {
        public OrdersCsHistoryClient(string baseUrl, int operatorStationId, int maxAge) : base(baseUrl, maxAge)
        {
            Arg("OperatorStation_Id", operatorStationId);
        }
    }

    public class OrdersCsUsageClient : ASLClientBase<List<OperatorStationUsedOrderCsDTO>>
    {
        public OrdersCsUsageClient(string baseUrl, int operatorStationId, int maxAge) : base(baseUrl, maxAge)
        {
            Arg("OperatorStation_Id", operatorStationId);
        }
    }
}
