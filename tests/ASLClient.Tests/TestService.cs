using System;
using System.Collections.Generic;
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
        private static readonly HashSet<int> UsedPorts = new HashSet<int>();

        public TestService(object data)
        {
            // Each port serves one test only, so no answer that the SDK keeps under an earlier
            // test's URL is ever handed to a later test.
            do
            {
                Server?.Dispose();
                Server = new AslServer.Server(JObject.FromObject(data));
                Server.Start();
            }
            while (!UsedPorts.Add(Server.Port));
            Url = new AslUrl(Server.Url);
        }

        public AslServer.Server Server { get; private set; }

        public AslUrl Url { get; }

        public JArray Records(string route) => (JArray)Server.Data[route];

        public void Dispose() => Server.Dispose();
    }
}

namespace ASLClient.Tests
{
    /// <summary>
    /// A request log that the server's threads write while a test reads it: each line is written
    /// whole, and reading waits for a line being written.
    /// </summary>
    public sealed class RequestLog : System.IO.StringWriter
    {
        public override void Write(char value)
        {
            lock (this) base.Write(value);
        }

        public override void Write(string value)
        {
            lock (this) base.Write(value);
        }

        public override void WriteLine(string value)
        {
            lock (this) base.WriteLine(value);
        }

        public override void WriteLine(string format, params object[] args) => WriteLine(string.Format(format, args));

        public override string ToString()
        {
            lock (this) return base.ToString();
        }
    }
}
