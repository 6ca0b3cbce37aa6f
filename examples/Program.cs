/*
 * Reads a service URL from the command line, builds an FOClient on it and prints its connection
 * details, then walks the factory tree from sites down to places. Only the place ids gathered at
 * the lowest level feed the later status and data queries. Those two calls therefore run after the
 * walk has finished, and an empty tree passes them an empty id list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ASLClient;
using BRATAFEN.BL.Common.Classes;

namespace Example
{
    /// <summary>
    /// Calls a few jobs of the library against the service whose URL is the first argument
    /// (e.g. the server stand-in: mono Example.exe http://127.0.0.1:5080) and prints what they return.
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            // Without a URL the program writes its usage to standard error and exits with code 2,
            // before any client is built.
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: Example.exe <service url>");
                return 2;
            }
            var url = new AslUrl(args[0]);
            var client = new FOClient(url);
            Console.WriteLine($"Connected: {client.IsConnected}, version {client.GetVersion()}, database {client.GetDbName()} on {client.GetDbServerName()}");

            // Only places, the fourth level of the tree, are collected; sites, departments and
            // stations are printed but never queried.
            var places = new List<int>();
            foreach (var site in client.GetFactoryStructure())
            {
                Console.WriteLine($"Site {site.Id} {site.Name}");
                foreach (var department in site.Children)
                {
                    Console.WriteLine($"  Department {department.Id} {department.Name}");
                    foreach (var station in department.Children)
                    {
                        Console.WriteLine($"    Station {station.Id} {station.Name}");
                        foreach (var place in station.Children)
                        {
                            Console.WriteLine($"      Place {place.Id} {place.Name}");
                            places.Add(place.Id);
                        }
                    }
                }
            }

            foreach (var status in client.GetProdPlaceStatus(places, "en-US"))
                Console.WriteLine($"Place {status.ProdPlace_Id}: status {status.Status}, {status.DTTypeName}, {status.Duration} s");

            foreach (var entry in client.GetData(places, client.GetLast5MinPeriodString(), "en-US"))
            {
                var data = entry.Value;
                // A place with multiple orders gives its list; otherwise its single order is
                // wrapped in a one-item list. The Where below drops a null entry, so a place with
                // no order prints an empty order list.
                var orders = data.SupportsMultipleOrders ? data.MultipleOrdersInfo : new List<OrderDetailed> { data.SingleOrderInfo };
                // Null figures print as empty text through the ?. operators; "0.##" keeps at most
                // two decimals, so 0.8567 prints as 0.86 and 1.0 as 1.
                Console.WriteLine($"Place {entry.Key}: orders {string.Join(", ", orders.Where(o => o != null).Select(o => o.OrderNo))}, " +
                                  $"OEE {data.Oee?.OEE:0.##}, speed {data.Speed?.SpeedInDefaultUnits:0.##}, changeover {data.ChangeOverTimeInfo?.ChangeOverInSeconds} s");
            }
            return 0;
        }
    }
}
