using System;

namespace BRATAFEN.BL.Common.Classes.Report
{
    /// <summary>
    /// The data of one production place for one period of a report, with the period's bounds and
    /// display name.
    /// </summary>
    public class PeriodicData<T>
    {
        public PeriodicData(DateTime periodStart, DateTime periodEnd, string periodName, int prodPlaceId, T data)
        {
            PeriodStart = periodStart;
            PeriodEnd = periodEnd;
            PeriodName = periodName;
            ProdPlaceId = prodPlaceId;
            Data = data;
        }

        public DateTime PeriodStart { get; }
        public DateTime PeriodEnd { get; }
        public string PeriodName { get; }
        public int ProdPlaceId { get; }
        public T Data { get; }
    }
}
