// Stand-in for the ASL service SDK: production time history records, speed with goal and planned
// production time of the active cycle.
using System;
using System.Collections.Generic;
using ASL.Services.Services.ProductionTime;
using ASL.Services.Services.Speed;

namespace ASL.Client.ProductionTime
{
    /// <summary>Production times of a place in one period of a history query, in seconds.</summary>
    public class ProductionTimeHistoryDto
    {
        public DateTime PeriodStart { get; set; }
        public DateTime PeriodEnd { get; set; }
        public int ProdPlace_Id { get; set; }
        public double? ProductionTime { get; set; }
        public double? ProductionTimeOutsideOrders { get; set; }
        public double? ProductionTimeOutsideScheduledTime { get; set; }
    }

    public class PlanProdTimeOfActiveCycleClient : ASLClientBase<List<PlanProdTimeOfActiveCycle>>
    {
        public PlanProdTimeOfActiveCycleClient(string baseUrl, string prodPlaceIds, int maxAge) : base(baseUrl, maxAge)
        {
            Arg("ProdPlace_Id", prodPlaceIds);
        }
    }

    public class SpeedWithGoalClient : ASLClientBase<List<SpeedWithGoalDTO>>
    {
        public SpeedWithGoalClient(string baseUrl, string prodPlaceIds, string period, int maxAge) : base(baseUrl, maxAge)
        {
            Arg("ProdPlace_Id", prodPlaceIds);
            Arg("Period", period);
        }

        /// <summary>With grouped set, the service answers one record for the whole selection.</summary>
        public SpeedWithGoalClient(string baseUrl, DataFilter filter, int maxAge, bool grouped) : base(baseUrl, maxAge)
        {
            Arg(filter);
            Arg("Grouped", grouped);
        }
    }
}
