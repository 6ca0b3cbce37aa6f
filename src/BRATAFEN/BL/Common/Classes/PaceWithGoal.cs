namespace BRATAFEN.BL.Common.Classes
{
    /// <summary>
    /// Pace of a production place and its goal, as the service gives them.
    /// </summary>
    public class PaceWithGoal
    {
        public int ProdPlace_Id { get; set; }
        public double ApprovedAmount { get; set; }
        public double CycleTimeGoal { get; set; }
        public double Pace { get; set; }
        public double PaceGoal { get; set; }
        public double PaceInSeconds { get; set; }
        public double PaceGoalInSeconds { get; set; }
        public double PlannedProductionTime { get; set; }
        public double ScheduledTime { get; set; }
        public double TimeCoef { get; set; }
        public string TimeLabel { get; set; }
        public string Units { get; set; }
    }
}
