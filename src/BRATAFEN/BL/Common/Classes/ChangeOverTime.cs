using System;

namespace BRATAFEN.BL.Common.Classes
{
    /// <summary>
    /// Total and average changeover time of a machine and the number of changeovers.
    /// </summary>
    public class ChangeOverTime
    {
        public int MachineId { get; set; }
        public TimeSpan ChangeOverSpan { get; set; }
        public TimeSpan AverageChangeOverTime { get; set; }
        public int Count { get; set; }

        /// <summary>ChangeOverSpan in seconds.</summary>
        public double ChangeOverInSeconds => ChangeOverSpan.TotalSeconds;
    }
}
