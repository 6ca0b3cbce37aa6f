namespace BRATAFEN.BL.Common.Classes.Report
{
    /// <summary>
    /// How a report divides its time range into periods. FreeSelection is one period over the
    /// whole range; NotSet means the selection's own choice applies.
    /// </summary>
    public enum PeriodicSelectionType
    {
        NotSet,
        Minute,
        Hour,
        Day,
        Week,
        Month,
        FreeSelection
    }
}
