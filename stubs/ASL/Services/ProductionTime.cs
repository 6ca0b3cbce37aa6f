// Stand-in for the ASL service SDK: production times of factory divisions and places, their
// histories, and the clients that fetch them.
using System;
using System.Collections.Generic;
using ASL.Client.DtoType;
using ASL.Client.ProductionTime;
using ASL.Services.Services.OperatorTask.TaskHistory;
using ASL.Services.Services.ProductionTime;

namespace ASL.Services.Services.ProductionTime
{
    /// <summary>Production times of one division (place, station, department or site), in seconds.</summary>
    public class FactoryDivisionProdutionTime
    {
        public int FactoryDivisionId { get; set; }
        public double RealProductionTime { get; set; }
        public double ProductionTimeOutsideOrders { get; set; }
        public double ProductionTimeOutsideScheduledTime { get; set; }
    }

    /// <summary>Planned production time used so far within the active cycle of a place.</summary>
    public class PlanProdTimeOfActiveCycle
    {
        public TimeSpan? PlanProdTime { get; set; }
    }

    /// <summary>Downtime types with the most downtime of one place, per period of a history query.</summary>
    public class DtTypesWithMostDtTimesHistoryDto
    {
        public int ProdPlace_Id { get; set; }
        public List<DtTypesWithMostDtTimesPeriodDto> History { get; set; }
    }

    /// <summary>One period of a downtime type history and its downtime types.</summary>
    public class DtTypesWithMostDtTimesPeriodDto
    {
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public List<DtTypeDto> DtTypes { get; set; }
    }
}

namespace ASL.Client
{
    public class FactoryDivisionProductionTimeClient : ASLClientBase<List<FactoryDivisionProdutionTime>>
    {
        public FactoryDivisionProductionTimeClient(string baseUrl, DataFilter filter, ASL.Abstract.Entities.FactoryDivision division, int maxAge) : base(baseUrl, maxAge)
        {
            Arg(filter);
            Arg("FactoryDivision", division);
        }
    }

    public class ProductionTimeHistoryClient : ASLClientBase<List<ProductionTimeHistoryDto>>
    {
        public ProductionTimeHistoryClient(string baseUrl, DataFilter filter, PeriodGrouping grouping, int maxAge) : base(baseUrl, maxAge)
        {
            Arg(filter);
            Arg("Grouping", grouping);
        }
    }

    public class DtTypesWithMostDtTimesHistoryClient : ASLClientBase<List<DtTypesWithMostDtTimesHistoryDto>>
    {
        public DtTypesWithMostDtTimesHistoryClient(string baseUrl, DataFilter filter, PeriodGrouping grouping, int maxAge) : base(baseUrl, maxAge)
        {
            Arg(filter);
            Arg("Grouping", grouping);
        }
    }
}
