// Stand-in for the ASL service SDK: the base of every service client. It builds the request URL
// from the client's route and arguments, sends it over HTTP and reads the JSON answer.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using ASL.Abstract;
using ASL.Client.Auth;
using Asl.Client.Auth;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ASL.Client
{
    public abstract class ASLClient
    {
        private readonly List<KeyValuePair<string, string>> arguments = new List<KeyValuePair<string, string>>();

        protected ASLClient(string baseUrl, int maxAge = 0, AslClientAuth auth = null)
        {
            BaseUrl = baseUrl;
            MaxAge = maxAge;
            Auth = auth;
        }

        public string BaseUrl { get; }
        public string CultureName { get; set; }
        /// <summary>Seconds a successful answer is kept under its URL; 0 keeps nothing.</summary>
        public int MaxAge { get; }
        protected AslClientAuth Auth { get; }

        /// <summary>The route: the class name without "Client", unless a client names its own.</summary>
        protected virtual string UriTemplate
        {
            get
            {
                var name = GetType().Name;
                var tick = name.IndexOf('`');
                if (tick > 0) name = name.Substring(0, tick);
                return "/" + (name.EndsWith("Client") ? name.Substring(0, name.Length - 6) : name);
            }
        }

        /// <summary>Adds a query argument; null values are left out. Order of calls fixes the URL.</summary>
        protected void Arg(string name, object value)
        {
            if (value == null) return;
            string text;
            if (value is DateTime date) text = date.ToString(ASLPeriodFactory.DateFormat, CultureInfo.InvariantCulture);
            else if (value is bool flag) text = flag ? "true" : "false";
            else if (value is IEnumerable items && !(value is string)) text = string.Join(",", items.Cast<object>());
            else text = Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
            arguments.Add(new KeyValuePair<string, string>(name, text));
        }

        /// <summary>Adds the filter's selection as query arguments.</summary>
        protected void Arg(DataFilter filter)
        {
            if (filter == null) return;
            foreach (var argument in filter.Arguments()) Arg(argument.Key, argument.Value);
        }

        public string URL
        {
            get
            {
                var query = string.Join("&", arguments.Select(a => Uri.EscapeDataString(a.Key) + "=" + Uri.EscapeDataString(a.Value)));
                return BaseUrl.TrimEnd('/') + UriTemplate + (query.Length > 0 ? "?" + query : "");
            }
        }

        protected static readonly ConcurrentDictionary<string, Tuple<DateTime, Response>> Cache =
            new ConcurrentDictionary<string, Tuple<DateTime, Response>>();

        /// <summary>Drops what is kept for this client's URL.</summary>
        public Response ClearCache()
        {
            Cache.TryRemove(URL, out _);
            return new Response { ResponseInfo = new ResponseInfo { IsSuccess = true, RequestEndTime = DateTime.Now } };
        }

        /// <summary>Sends the request and returns the HTTP status and body. A transport failure throws.</summary>
        protected (bool, string) Send(string method, string culture, string body)
        {
            var request = (HttpWebRequest)WebRequest.Create(URL);
            request.Method = method;
            request.Accept = "application/json";
            if (!string.IsNullOrEmpty(culture ?? CultureName))
                request.Headers[HttpRequestHeader.AcceptLanguage] = culture ?? CultureName;
            if (Auth != null)
            {
                var token = Auth.GetToken();
                if (token != null) request.Headers[HttpRequestHeader.Authorization] = "Bearer " + token;
            }
            if (body != null)
            {
                var bytes = Encoding.UTF8.GetBytes(body);
                request.ContentType = "application/json";
                using (var stream = request.GetRequestStream()) stream.Write(bytes, 0, bytes.Length);
            }
            try
            {
                using (var response = (HttpWebResponse)request.GetResponse())
                using (var reader = new StreamReader(response.GetResponseStream()))
                    return (true, reader.ReadToEnd());
            }
            catch (WebException ex) when (ex.Response is HttpWebResponse error)
            {
                using (error)
                using (var reader = new StreamReader(error.GetResponseStream()))
                    return (false, reader.ReadToEnd());
            }
        }
    }

    internal class TokenStorage : ITokenStorage
    {
        public string AccessToken { get; set; }
    }

    public class ASLClientBase<T> : ASLClient
    {
        /// <summary>Set by Authenticate: the sign-in that clients of this kind created without their own use.</summary>
        private static AslClientAuth defaultAuth;

        public ASLClientBase(string baseUrl, int maxAge = 0, AslClientAuth auth = null) : base(baseUrl, maxAge, auth ?? defaultAuth)
        {
        }

        /// <summary>Gives every client of this kind created afterwards a token from the identity server.</summary>
        public static void Authenticate(string identityServer, AslClientCredentials credentials)
        {
            defaultAuth = new AslClientAuth(identityServer, credentials, new TokenStorage());
        }

        public ServiceResponse<T> Fetch() => Get();

        public virtual ServiceResponse<T> Get() => Get(CultureName);

        public virtual ServiceResponse<T> Get(string cultureName)
        {
            if (MaxAge > 0 && Cache.TryGetValue(URL, out var kept) && kept.Item1 > DateTime.Now && kept.Item2 is ServiceResponse<T> fresh)
                return fresh;
            var response = Request("GET", cultureName, null);
            if (MaxAge > 0 && response.ResponseInfo.IsSuccess)
                Cache[URL] = Tuple.Create(DateTime.Now.AddSeconds(MaxAge), (Response)response);
            return response;
        }

        public virtual ServiceResponse<T> Post() => Request("POST", CultureName, JsonConvert.SerializeObject(Body()));

        /// <summary>What a POST sends; clients that post data name it.</summary>
        protected virtual object Body() => null;

        protected ServiceResponse<T> Request(string method, string culture, string body)
        {
            var watch = Stopwatch.StartNew();
            var (ok, text) = Send(method, culture, body);
            var json = string.IsNullOrEmpty(text) ? new JObject() : JObject.Parse(text);
            var info = json["ResponseInfo"]?.ToObject<ResponseInfo>() ?? new ResponseInfo();
            info.IsSuccess = ok && info.IsSuccess;
            info.RequestTime = watch.ElapsedMilliseconds;
            info.RequestEndTime = DateTime.Now;
            return new ServiceResponse<T> { ResponseInfo = info, Data = info.IsSuccess ? ReadData(json["Data"]) : default(T) };
        }

        /// <summary>The service answers a list of records; a client of one record takes the first.</summary>
        protected virtual T ReadData(JToken data)
        {
            if (data == null || data.Type == JTokenType.Null) return default(T);
            if (data is JArray array && !typeof(IEnumerable).IsAssignableFrom(typeof(T)))
                return array.Count == 0 ? default(T) : array[0].ToObject<T>();
            return data.ToObject<T>();
        }
    }
}
