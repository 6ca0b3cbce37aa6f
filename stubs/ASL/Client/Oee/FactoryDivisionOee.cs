// Stand-in for the ASL service SDK: OEE figures of factory divisions and their client.
using System.Collections.Generic;
using ASL.Abstract.Entities;

namespace ASL.Client.Oee
{
    /// <summary>OEE of one division (place, station, department or site); times in seconds.</summary>
    public class FactoryDivisionOee
    {
        public int FactoryDivisionId { get; set; }
        public long? PeriodKeyId { get; set; }
        public double PlanTime { get; set; }
        public double TotalTime { get; set; }
        public double AvailTime { get; set; }
        public double ShedTime { get; set; }
        public double? TEEP { get; set; }
        public double? Loading { get; set; }
        public double? Utilization { get; set; }
        public double? QualityGoal { get; set; }
        public double? PerformanceGoal { get; set; }
        public double? AvailabilityGoal { get; set; }
        public double? OEEGoal { get; set; }
        public double? Quality_capped { get; set; }
        public double? Quality { get; set; }
        public double? Performance_capped { get; set; }
        public double? Performance { get; set; }
        public double? Availability_capped { get; set; }
        public double? Availability { get; set; }
        public double? OEE_capped { get; set; }
        public double? OEE { get; set; }
        public double? IEE { get; set; }
        public double? TotalScrappedAmount { get; set; }
        public double? TotalProducedAmount { get; set; }
        public double ProductionTimeWithinOrders { get; set; }
        public double ProductionTimeAfterSystemLoss { get; set; }
        public double ProductionTimeOutsideOrders { get; set; }
        public double EstimProdTime { get; set; }
        public double PlannedDowntime { get; set; }
        public double AvailabilityLoss { get; set; }
        public double QualityLoss { get; set; }
        public double SpeedLoss { get; set; }
        public double PerformanceLoss { get; set; }
        public double SystemLoss { get; set; }
        public double TotalLoss { get; set; }
        public double RunTime { get; set; }
        public double AdequateProdTime { get; set; }
    }

    public class FactoryDivisionOeeClient : ASLClientBase<List<FactoryDivisionOee>>
    {
        public FactoryDivisionOeeClient(string baseUrl, DataFilter filter, FactoryDivision division, int maxAge) : base(baseUrl, maxAge)
        {
            Arg(filter);
            Arg("FactoryDivision", division);
        }
    }
}
