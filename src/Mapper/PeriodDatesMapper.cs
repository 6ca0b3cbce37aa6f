namespace ASLClient.Mapper
{
    using System;

    using ASL.Services.Services.PeriodDates;

    using BRATAFEN.BL.Common.Classes;
    using BRATAFEN.BL.Common.Extensions;

    /// <summary>
    /// The period dates mapper.
    /// </summary>
    public static class PeriodDatesMapper
    {
        /// <summary>
        /// The map.
        /// </summary>
        /// <param name="period">
        /// The period.
        /// </param>
        /// <returns>
        /// The <see cref="PeriodDates"/>.
        /// </returns>
        /// <exception cref="NullReferenceException">
        /// </exception>
        public static PeriodDates Map(PeriodDatesDTO period)
        {
            // A period missing either end gives null, so a half-open period is never returned.
            if (period == null || !period.FromDate.HasValue || !period.ToDate.HasValue) return null;
            if (!period.FromDate.HasValue || !period.ToDate.HasValue) throw new NullReferenceException("Start or end of PeriodDatesDTO is null");

            // Both ends are zoned with the period's own time zone. Unlike the order statistics,
            // there is no UTC fallback here. Duration is copied as given and is not recomputed
            // from the two dates.
            return new PeriodDates
            {
                ProdPlaceId = period.ProdPlace_Id,
                FromDate = period.FromDate.Value.GetZoned(period.TimeZone.GetTZ()),
                ToDate = period.ToDate.Value.GetZoned(period.TimeZone.GetTZ()),
                Duration = period.Duration
            };
        }
    }
}
