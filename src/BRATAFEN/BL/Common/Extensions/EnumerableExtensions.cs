using System;
using System.Collections.Generic;
using System.Linq;

namespace BRATAFEN.BL.Common.Extensions
{
    public static class EnumerableExtensions
    {
        /// <summary>The items joined by the separator, e.g. [1, 2, 3] with "," gives "1,2,3".</summary>
        public static string JoinStr<T>(this IEnumerable<T> items, string separator)
        {
            return string.Join(separator, items);
        }

        /// <summary>The sum of the selected time spans; zero for an empty sequence.</summary>
        public static TimeSpan SumTimeSpans<T>(this IEnumerable<T> items, Func<T, TimeSpan> selector)
        {
            return TimeSpan.FromTicks(items.Sum(item => selector(item).Ticks));
        }
    }
}
