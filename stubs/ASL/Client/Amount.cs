// Stand-in for the ASL service SDK: amounts with goals of factory divisions, their client, and the
// service address that some clients take.
using System.Collections.Generic;
using ASL.Abstract.Entities;

namespace ASL.Client.Amount
{
    /// <summary>The service a client talks to: its address and how long answers are kept.</summary>
    public class AslService
    {
        public AslService(string baseUrl, int maxAge = 0)
        {
            BaseUrl = baseUrl;
            MaxAge = maxAge;
        }

        public string BaseUrl { get; }
        public int MaxAge { get; }
    }

    /// <summary>Amounts and their goals of one division (place, station, department or site).</summary>
    public class FactoryDivisionAmountWithGoal
    {
        public int FactoryDivisionId { get; set; }
        public decimal TotalProducedAmount { get; set; }
        public decimal ApprovedAmount { get; set; }
        public decimal ScrappedAmount { get; set; }
        public decimal AmountGoal { get; set; }
        public decimal ApprovedAmountGoal { get; set; }
        public string Units { get; set; }
    }

    /// <summary>Amounts and their goals of one division, counted as the OEE counts them.</summary>
    public class FactoryDivisionAmountOeeWithGoal
    {
        public int FactoryDivisionId { get; set; }
        public decimal TotalProducedAmount { get; set; }
        public decimal ApprovedAmount { get; set; }
        public decimal ScrappedAmount { get; set; }
        public decimal AmountGoal { get; set; }
        public decimal ApprovedAmountGoal { get; set; }
        public string Units { get; set; }
    }

    public class FactoryDivisionAmountWithGoalClient : ASLClientBase<List<FactoryDivisionAmountWithGoal>>
    {
        public FactoryDivisionAmountWithGoalClient(string baseUrl, DataFilter filter, FactoryDivision division, int maxAge) : base(baseUrl, maxAge)
        {
            Arg(filter);
            Arg("FactoryDivision", division);
        }
    }
}
