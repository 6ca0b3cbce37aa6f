/*
 * A data record with only settable properties and no logic; its goals are plain doubles, whereas
 * Speed carries its cycle time and speed goals as TimeSpan values.
 */
namespace BRATAFEN.BL.Common.Classes
{
    /// <summary>
    /// Speed goal of a production place.
    /// </summary>
    public class SpeedGoal
    {
        public int Prodplace_Id { get; set; }
        public double CycleTimeGoal { get; set; }
        public double SpeedGoalInSeconds { get; set; }
        public double SpeedValueGoal { get; set; }
        public string TimeLabel { get; set; }
        public string Units { get; set; }
    }
}
