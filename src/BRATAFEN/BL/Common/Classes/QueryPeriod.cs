using System;
using ASL.Client;

namespace BRATAFEN.BL.Common.Classes
{
    /// <summary>
    /// A period to query the service for, from a start to an end time.
    /// </summary>
    public class QueryPeriod
    {
        private readonly DateTime from;
        private readonly DateTime to;

        public QueryPeriod(DateTime from, DateTime to)
        {
            this.from = from;
            this.to = to;
        }

        /// <summary>The service's period string of the range.</summary>
        public override string ToString()
        {
            return ASLPeriodFactory.Range(from, to);
        }

        /// <summary>The period string, for the service clients that take one.</summary>
        public static implicit operator string(QueryPeriod period) => period?.ToString();
    }
}
