// Stand-in for the ASL service SDK: the response envelope that every service answers with.
using System;

namespace ASL.Abstract
{
    public class ResponseInfo
    {
        public bool IsSuccess { get; set; }
        public string Message { get; set; }
        /// <summary>Milliseconds the request took.</summary>
        public long RequestTime { get; set; }
        public DateTime RequestEndTime { get; set; }
    }

    public class Response
    {
        public ResponseInfo ResponseInfo { get; set; }
    }

    public class ServiceResponse<T> : Response
    {
        public T Data { get; set; }
    }
}
