/*
 * Holds one cached service call result: the response, its timing info and any exception.
 */
using System;
using ASL.Abstract;

namespace ASLClient
{
    public class AslClientUsage<T> : IAslClientUsage where T : class
    {
        public Response Info { get; set; }
        public ResponseInfo ResponseInfo { get; set; }
        public Exception Exception { get; set; }
    }
}
