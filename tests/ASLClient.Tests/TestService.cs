using System;
using BRATAFEN.BL.Common.Classes;
using Newtonsoft.Json.Linq;

namespace ASLClient.Tests
{
    /// <summary>
    /// The server stand-in, started in-process on a free loopback port with the records a test builds
    /// (an object whose properties are route names and whose values are the routes' records).
    /// </summary>
    public sealed class TestService : IDisposable
    {
        public TestService(object data)
        {
            Server = new AslServer.Server(JObject.FromObject(data));
            Server.Start();
            Url = new AslUrl(Server.Url);
        }

        public AslServer.Server Server { get; }

        public AslUrl Url { get; }

        public JArray Records(string route) => (JArray)Server.Data[route];

        public void Dispose() => Server.Dispose();
    }
}
