using System;
using NodaTime;
using NodaTime.TimeZones;

namespace BRATAFEN.BL.Common.Extensions
{
    /// <summary>
    /// Time zone helpers for the service's times, which come as plain DateTime values plus the
    /// id of the time zone they belong to.
    /// </summary>
    public static class DateTimeExtension
    {
        /// <summary>
        /// The zone of a TZDB id (e.g. "Europe/Berlin") or a Windows id (e.g. "W. Europe Standard
        /// Time"); null when the id is empty or unknown.
        /// </summary>
        public static DateTimeZone GetTZ(this string timeZoneId)
        {
            if (string.IsNullOrWhiteSpace(timeZoneId))
                return null;

            var zone = DateTimeZoneProviders.Tzdb.GetZoneOrNull(timeZoneId);
            if (zone == null && TzdbDateTimeZoneSource.Default.WindowsMapping.PrimaryMapping.TryGetValue(timeZoneId, out var tzdbId))
                zone = DateTimeZoneProviders.Tzdb.GetZoneOrNull(tzdbId);
            return zone;
        }

        /// <summary>
        /// A UTC DateTime is converted to the zone; any other is read as the zone's local time
        /// (a skipped or doubled local time is resolved leniently).
        /// </summary>
        public static ZonedDateTime GetZoned(this DateTime dateTime, DateTimeZone zone)
        {
            if (dateTime.Kind == DateTimeKind.Utc)
                return Instant.FromDateTimeUtc(dateTime).InZone(zone);
            return LocalDateTime.FromDateTime(dateTime).InZoneLeniently(zone);
        }

        /// <summary>Like GetZoned; a missing time gives the current time in the zone.</summary>
        public static ZonedDateTime GetZonedOrNow(this DateTime? dateTime, DateTimeZone zone)
        {
            return dateTime.HasValue ? dateTime.Value.GetZoned(zone) : zone.GetNow();
        }

        /// <summary>The current time in the zone (UTC when no zone is given).</summary>
        public static ZonedDateTime GetNow(this DateTimeZone zone)
        {
            return SystemClock.Instance.GetCurrentInstant().InZone(zone ?? DateTimeZone.Utc);
        }

        /// <summary>
        /// Midnight of the latest firstDayOfWeek on or before the date, e.g. Monday 2024-05-13 for
        /// Thursday 2024-05-16 with Monday as first day.
        /// </summary>
        public static DateTime StartOfWeek(this DateTime date, DayOfWeek firstDayOfWeek)
        {
            int diff = (7 + (date.DayOfWeek - firstDayOfWeek)) % 7;
            return date.Date.AddDays(-diff);
        }
    }
}
