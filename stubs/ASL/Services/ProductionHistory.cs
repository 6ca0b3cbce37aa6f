// Stand-in for the ASL service SDK: produced amounts of a place per time bucket and their client.
using System;
using System.Collections.Generic;
using ASL.Services.Services.ProductionHistory;

namespace ASL.Services.Services.ProductionHistory
{
    /// <summary>Amounts of one place in one bucket of an amount history.</summary>
    public class AmountHistoryRecordDTO
    {
        public int ProdPlace_Id { get; set; }
        public DateTime? StartOfPeriod { get; set; }
        public DateTime? EndOfPeriod { get; set; }
        public string TimeZone { get; set; }
        public double TotalProducedAmount { get; set; }
        public double ApprovedAmount { get; set; }
        public double TotalProducedAmountGoal { get; set; }
        public double ApprovedAmountGoal { get; set; }
        public string Units { get; set; }
    }
}

namespace ASL.Client
{
    /// <summary>Amount history of places over a period, in buckets of bucketSeconds, at most bucketCount of them.</summary>
    public class AmountHistoryClient : ASLClientBase<List<AmountHistoryRecordDTO>>
    {
        public AmountHistoryClient(string baseUrl, string prodPlaceIds, string period, int bucketSeconds, int bucketCount, int maxAge) : base(baseUrl, maxAge)
        {
            Arg("ProdPlace_Id", prodPlaceIds);
            Arg("Period", period);
            Arg("BucketSeconds", bucketSeconds);
            Arg("BucketCount", bucketCount);
        }
    }
}
