// Stand-in for the ASL service SDK: the period strings that the service's queries take.
using System;
using System.Globalization;

namespace ASL.Abstract
{
    /// <summary>A named period of the service; it is sent as its name.</summary>
    public class ASLPeriod
    {
        private readonly string name;

        private ASLPeriod(string name)
        {
            this.name = name;
        }

        public static readonly ASLPeriod ActiveMachineOrders = new ASLPeriod("ActiveMachineOrders");
        public static readonly ASLPeriod ActiveOrderBatch = new ASLPeriod("ActiveOrderBatch");
        public static readonly ASLPeriod ActiveOrders = new ASLPeriod("ActiveOrders");
        public static readonly ASLPeriod CurrentOrder = new ASLPeriod("CurrentOrder");
        public static readonly ASLPeriod CurrentOrdersForEachProdPlace = new ASLPeriod("CurrentOrdersForEachProdPlace");
        public static readonly ASLPeriod CurrentShift = new ASLPeriod("CurrentShift");
        public static readonly ASLPeriod LastHour = new ASLPeriod("LastHour");
        public static readonly ASLPeriod Today = new ASLPeriod("Today");
        public static readonly ASLPeriod WeekByMoscowTime = new ASLPeriod("WeekByMoscowTime");
        public static readonly ASLPeriod day = new ASLPeriod("day");
        public static readonly ASLPeriod hour = new ASLPeriod("hour");
        public static readonly ASLPeriod order = new ASLPeriod("order");
        public static readonly ASLPeriod shift = new ASLPeriod("shift");
        public static readonly ASLPeriod week = new ASLPeriod("week");

        public override string ToString() => name;

        public static implicit operator string(ASLPeriod period) => period?.name;
    }
}

namespace ASL.Client
{
    public class ASLPeriodTimeUnit
    {
        private readonly string name;

        private ASLPeriodTimeUnit(string name)
        {
            this.name = name;
        }

        public static readonly ASLPeriodTimeUnit Second = new ASLPeriodTimeUnit("second");
        public static readonly ASLPeriodTimeUnit Minute = new ASLPeriodTimeUnit("minute");
        public static readonly ASLPeriodTimeUnit Minutes = Minute;
        public static readonly ASLPeriodTimeUnit Hour = new ASLPeriodTimeUnit("hour");
        public static readonly ASLPeriodTimeUnit Day = new ASLPeriodTimeUnit("day");
        public static readonly ASLPeriodTimeUnit day = Day;
        /// <summary>Whole calendar days.</summary>
        public static readonly ASLPeriodTimeUnit DayKp = new ASLPeriodTimeUnit("daykp");

        public override string ToString() => name;
    }

    public static class ASLPeriodFactory
    {
        internal const string DateFormat = "yyyy-MM-ddTHH:mm:ss";

        /// <summary>From a start to an end; an open end is left empty ("up to now").</summary>
        public static string Range(DateTime? from, DateTime? to)
            => $"range({from?.ToString(DateFormat, CultureInfo.InvariantCulture)};{to?.ToString(DateFormat, CultureInfo.InvariantCulture)})";

        /// <summary>The last <paramref name="count"/> units up to now.</summary>
        public static string Duration(ASLPeriodTimeUnit unit, int count) => $"last({count} {unit})";

        /// <summary>Joins two periods with an operator such as "max".</summary>
        public static string Combined(string operation, string first, string second) => $"{operation}({first};{second})";
    }
}

namespace ASL.Client.Custom
{
    /// <summary>Reads From and To back out of a period string that ASLPeriodFactory.Range built.</summary>
    public class ASLPeriodRange
    {
        public ASLPeriodRange(string period)
        {
            if (period == null || !period.StartsWith("range(") || !period.EndsWith(")"))
                throw new FormatException($"'{period}' is not a period range");
            var parts = period.Substring(6, period.Length - 7).Split(';');
            From = Parse(parts[0]);
            To = parts.Length > 1 ? Parse(parts[1]) : null;
        }

        public DateTime? From { get; }
        public DateTime? To { get; }

        private static DateTime? Parse(string text)
            => string.IsNullOrEmpty(text) ? (DateTime?)null : DateTime.ParseExact(text, ASLPeriodFactory.DateFormat, CultureInfo.InvariantCulture);
    }
}
