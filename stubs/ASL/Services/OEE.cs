// Stand-in for the ASL service SDK: OEE DTOs, and the clients of OEE history, amounts with goals,
// team calendars and filtered downtime lists.
using System;
using System.Collections.Generic;
using ASL.Abstract.Entities;
using ASL.Client.Amount;
using ASL.Services.Services.Amount;
using ASL.Services.Services.DowntimeOccasion;
using ASL.Services.Services.OEE;
using ASL.Services.Services.OperatorTask.TaskHistory;
using ASL.Services.Services.TeamInfo;

namespace ASL.Services.Services.OEE
{
    /// <summary>OEE figures of a place; times in seconds, rates as fractions (0.85 = 85 %).</summary>
    public class OEEDTO
    {
        public int ProdPlace_Id { get; set; }
        public long? PeriodKeyId { get; set; }
        public double PlanTime { get; set; }
        public double TotalTime { get; set; }
        public double AvailTime { get; set; }
        public double ShedTime { get; set; }
        public double EstimProdTime { get; set; }
        public double PlannedDowntime { get; set; }
        public double RunTime { get; set; }
        public double AdequateProdTime { get; set; }
        public double ProductionTimeWithinOrders { get; set; }
        public double ProductionTimeOutsideOrders { get; set; }
        public double ProductionTimeAfterSystemLoss { get; set; }
        public double AvailabilityLoss { get; set; }
        public double PerformanceLoss { get; set; }
        public double QualityLoss { get; set; }
        public double SpeedLoss { get; set; }
        public double SystemLoss { get; set; }
        public double TotalLoss { get; set; }
        public double? Availability { get; set; }
        public double? Availability_capped { get; set; }
        public double? AvailabilityGoal { get; set; }
        public double? Performance { get; set; }
        public double? Performance_capped { get; set; }
        public double? PerformanceGoal { get; set; }
        public double? Quality { get; set; }
        public double? Quality_capped { get; set; }
        public double? QualityGoal { get; set; }
        public double? OEE { get; set; }
        public double? OEE_capped { get; set; }
        public double? OEEGoal { get; set; }
        public double? TEEP { get; set; }
        public double? Loading { get; set; }
        public double? Utilization { get; set; }
        public double? TotalProducedAmount { get; set; }
        public double? TotalScrappedAmount { get; set; }
        public double? IEE { get; set; }
    }

    /// <summary>OEE figures of a place in one period of a history query; times in seconds, rates as fractions.</summary>
    public class OeeHistoryDetailedDto : OEEDTO
    {
        public DateTime PeriodStart { get; set; }
        public DateTime PeriodEnd { get; set; }
    }
}

namespace ASL.Client
{
    public class AmountWithGoalClient : ASLClientBase<List<AmountWithGoalDTO>>
    {
        public AmountWithGoalClient(string baseUrl, string prodPlaceIds, string period, int maxAge) : base(baseUrl, maxAge)
        {
            Arg("ProdPlace_Id", prodPlaceIds);
            Arg("Period", period);
        }
    }

    /// <summary>Downtimes of places in a period whose loss type is one of lossTypes.</summary>
    public class DTOFilteredListClient : ASLClientBase<List<DowntimeOccasionDTO>>
    {
        public DTOFilteredListClient(string baseUrl, string prodPlaceIds, string period, int recordCount, bool codedOnly, bool withNotesOnly,
            string lossTypes, int maxAge)
            : base(baseUrl, maxAge)
        {
            Arg("ProdPlace_Id", prodPlaceIds);
            Arg("Period", period);
            Arg("RecordCount", recordCount);
            Arg("CodedOnly", codedOnly);
            Arg("WithNotesOnly", withNotesOnly);
            Arg("LossType", lossTypes);
        }
    }

    public class FactoryDivisionAmountOeeWithGoalClient : ASLClientBase<List<FactoryDivisionAmountOeeWithGoal>>
    {
        public FactoryDivisionAmountOeeWithGoalClient(string baseUrl, DataFilter filter, FactoryDivision division, int maxAge)
            : base(baseUrl, maxAge)
        {
            Arg(filter);
            Arg("FactoryDivision", division);
        }
    }

    public class OeeHistoryDetailedClient : ASLClientBase<List<OeeHistoryDetailedDto>>
    {
        public OeeHistoryDetailedClient(string baseUrl, DataFilter filter, PeriodGrouping grouping, int maxAge) : base(baseUrl, maxAge)
        {
            Arg(filter);
            Arg("Grouping", grouping);
        }
    }

    /// <summary>The team shifts of places in a period.</summary>
    public class TeamCalendarClient : ASLClientBase<List<TeamCalendarEventDTO>>
    {
        public TeamCalendarClient(string baseUrl, string prodPlaceIds, string period, int maxAge) : base(baseUrl, maxAge)
        {
            Arg("ProdPlace_Id", prodPlaceIds);
            Arg("Period", period);
        }
    }
}
