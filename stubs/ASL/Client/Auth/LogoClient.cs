// Stand-in for the ASL service SDK: the client of the customer's logo.
using System;
using System.IO;
using ASL.Client;
using ASL.Client.Auth;
using Newtonsoft.Json.Linq;

namespace Asl.Client.Auth
{
    /// <summary>The logo's bytes; the service keeps them Base64-encoded in the record's Content.</summary>
    public class LogoClient : ASLClientBase<Stream>
    {
        public LogoClient(string baseUrl, AslClientAuth auth) : base(baseUrl, 0, auth)
        {
        }

        protected override Stream ReadData(JToken data)
        {
            var content = (string)(data as JArray)?.First?["Content"];
            return content == null ? null : new MemoryStream(Convert.FromBase64String(content));
        }
    }
}
