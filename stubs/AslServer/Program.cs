// Stand-in for the ASL data service (not rebuilt here): starts the server over a JSON data file.
using System;
using System.IO;
using System.Threading;

namespace AslServer
{
    public static class Program
    {
        /// <summary>Usage: AslServer.exe [port (0 = a free one)] [data file (default: sample-data.json beside the exe)].</summary>
        public static int Main(string[] args)
        {
            var port = 0;
            if (args.Length > 0 && !int.TryParse(args[0], out port))
            {
                Console.Error.WriteLine("Usage: AslServer.exe [port] [data file]");
                return 2;
            }
            var path = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sample-data.json");
            var server = new Server(File.ReadAllText(path)) { Log = Console.Out };
            server.Start(port);
            Console.WriteLine(server.Url);
            Console.Out.Flush();
            // Runs until the process is killed; this needs no console input.
            while (true) Thread.Sleep(Timeout.Infinite);
        }
    }
}
