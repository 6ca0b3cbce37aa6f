using System;

namespace BRATAFEN.BL.Common.Classes
{
    /// <summary>
    /// Speed and cycle time of a production place (or of a factory division) and their goals.
    /// </summary>
    public class Speed
    {
        public int ProdPlace_Id { get; set; }
        public TimeSpan SpeedTimeSpan { get; set; }
        public double SpeedInDefaultUnits { get; set; }
        public TimeSpan CycleTime { get; set; }
        public TimeSpan SpeedGoalTimeSpan { get; set; }
        public int SpeedGoalInUnits { get; set; }
        public TimeSpan CycleTimeGoal { get; set; }
        public TimeSpan AvailTime { get; set; }
        public float TotalProducedAmount { get; set; }
        public double TimeCoef { get; set; }
        public string TimeLabel { get; set; }
        public string Units { get; set; }
    }
}
