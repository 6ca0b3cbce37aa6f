// Stand-in for the ASL service SDK: pace figures of production places and their client.
using System.Collections.Generic;
using ASL.Abstract;
using ASL.Services.Services.Pace;

namespace ASL.Services.Services.Pace
{
    /// <summary>Pace of a place: produced units per time unit.</summary>
    public class PaceDTO
    {
        public int ProdPlace_Id { get; set; }
        public double Pace { get; set; }
        public string Units { get; set; }
    }

    /// <summary>Pace of a place with its goal; times in seconds.</summary>
    public class PaceWithGoalDTO
    {
        public int ProdPlace_Id { get; set; }
        public double Pace { get; set; }
        public double PaceGoal { get; set; }
        public double PaceInSeconds { get; set; }
        public double PaceGoalInSeconds { get; set; }
        public double CycleTimeGoal { get; set; }
        public double ApprovedAmount { get; set; }
        public double PlannedProductionTime { get; set; }
        public double ScheduledTime { get; set; }
        public double TimeCoef { get; set; }
        public string TimeLabel { get; set; }
        public string Units { get; set; }
    }
}

namespace ASL.Client
{
    public class PaceClient : ASLClientBase<List<PaceDTO>>
    {
        public PaceClient(string baseUrl, string prodPlaceIds, ASLPeriod period, int maxAge) : base(baseUrl, maxAge)
        {
            Arg("ProdPlace_Id", prodPlaceIds);
            Arg("Period", (string)period);
        }
    }
}
