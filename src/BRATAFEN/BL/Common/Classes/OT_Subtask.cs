namespace BRATAFEN.BL.Common.Classes
{
    /// <summary>
    /// One step of an operator task with its result and whether it keeps to its tolerance.
    /// </summary>
    public class OT_Subtask
    {
        public string Name { get; set; }
        public int SortOrderNo { get; set; }
        public string ResultName { get; set; }
        public string ResultType { get; set; }
        public string result { get; set; }
        /// <summary>True when the step has a lower or an upper tolerance.</summary>
        public bool IsLimitedByTolerance { get; set; }
        /// <summary>False for a step without tolerance.</summary>
        public bool IsWithinTolerance { get; set; }
    }
}
