namespace BRATAFEN.BL.Common.Classes.Report
{
    /// <summary>
    /// The unit in which a report's time range was selected.
    /// </summary>
    public enum SelectionTimePeriods
    {
        Minute,
        Hour,
        Day,
        Week,
        Month
    }
}
