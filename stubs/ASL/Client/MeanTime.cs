// Stand-in for the ASL service SDK: mean times of factory divisions and their client.
using System.Collections.Generic;
using ASL.Abstract.Entities;

namespace ASL.Client.MeanTime
{
    /// <summary>Mean times of one division; times in seconds, availabilities as fractions.</summary>
    public class FactoryDivisionMeanTime
    {
        public int FactoryDivisionId { get; set; }
        public double ShedTime { get; set; }
        public double PlanProdTime { get; set; }
        public double ProdTime { get; set; }
        public double? Availability { get; set; }
        public double? AvailabilityGoal { get; set; }
        public double? TechnicalAvailability { get; set; }
        public double? TechnicalAvailabilityGoal { get; set; }
        public double? MCBF { get; set; }
        public double MTBF { get; set; }
        public double MOTBF { get; set; }
        public double MTTR { get; set; }
        public double? MPABF { get; set; }
        public double? MTBD { get; set; }
        public double? MTTA { get; set; }
        public double ChangeOver { get; set; }
    }

    public class FactoryDivisionMeanTimeClient : ASLClientBase<List<FactoryDivisionMeanTime>>
    {
        public FactoryDivisionMeanTimeClient(string baseUrl, DataFilter filter, FactoryDivision division, int maxAge) : base(baseUrl, maxAge)
        {
            Arg(filter);
            Arg("FactoryDivision", division);
        }
    }
}
