// Stand-in for the ASL service SDK: speed goals of production places and their client.
using System.Collections.Generic;
using ASL.Services.Services.SpeedGoal;

namespace ASL.Services.Services.SpeedGoal
{
    /// <summary>Speed goal of a place; times in seconds.</summary>
    public class SpeedGoalDTO
    {
        public int ProdPlace_Id { get; set; }
        public double SpeedGoal { get; set; }
        public double SpeedGoalInSeconds { get; set; }
        public double CycleTimeGoal { get; set; }
        public string TimeLabel { get; set; }
        public string Units { get; set; }
    }
}

namespace ASL.Client
{
    public class SpeedGoalClient : ASLClientBase<List<SpeedGoalDTO>>
    {
        public SpeedGoalClient(string baseUrl, string prodPlaceIds, string period, int maxAge) : base(baseUrl, maxAge)
        {
            Arg("ProdPlace_Id", prodPlaceIds);
            Arg("Period", period);
        }
    }
}
