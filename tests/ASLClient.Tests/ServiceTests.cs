/*
 * Tests BaseClient and the guarded wrapper client against a TestService that serves
 * anonymous-object tables. A loopback URL with no listener stands in for an unreachable server.
 * The helpers shape rows for the station, factory-tree and status tables. The tests check lookups
 * and the fallback values returned on failure, which handlers fire in which order, and how many
 * HTTP requests each failing call makes, counted through the server's request log.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using ASL.Client;
using ASL.Client.Custom;
using ASL.Services.Services.ProdPlaceStatus;
using BRATAFEN.BL.Common.Classes;
using Xunit;

namespace ASLClient.Tests
{
    public class ServiceTests
    {
        // A loopback address where nothing listens.
        static string DeadUrl()
        {
            // Binding port 0 makes the OS pick a free port, and stopping the listener leaves that
            // port with nothing listening, so connections to it are refused.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return "http://127.0.0.1:" + port;
        }

        /// <summary>
        /// Each station lists its places twice, as a comma-joined ProdPlaceIDs string and as nested
        /// ProdPlaces, so the client can read either form.
        /// </summary>
        static object Station(int id, params int[] places) => new
        {
            OperatorStation_Id = id,
            ProdPlaceIDs = string.Join(",", places),
            OperatorStations = new[] { new { OperatorStationID = id, ProdPlaces = places.Select(p => new { ProdPlaceID = p }) } }
        };

        /// <summary>
        /// Children is a params array, so nodes nest into a site, area, station, place tree of any
        /// depth.
        /// </summary>
        static object Node(int id, string name, params object[] children) => new { Id = id, Name = name, Children = children };

        /// <summary>
        /// The status value equals the place id, so tests can tell rows apart. The time and both
        /// zone fields are fixed.
        /// </summary>
        static object Status(int id) => new { ProdPlace_Id = id, Status = id, DTOBeginTime = "2024-05-06T09:50:00", TimeZone = "Europe/Helsinki", TimeZoneId = "FLE" };

        [Fact]
        public void A1_ConnectionAndServerInfo()
        {
            using (var service = new TestService(new { ASLVersion = new[] { new { CurrentVersion = "5.4.2", DBServerName = "db1", DBName = "asl" } } }))
            {
                var client = new BaseClient(service.Url);
                Assert.True(client.IsConnected);
                Assert.Equal("5.4.2", client.GetVersion());
                Assert.Equal("db1", client.GetDbServerName());
                Assert.Equal("asl", client.GetDbName());
            }
            var dead = new BaseClient(new AslUrl(DeadUrl()));
            // An unreachable server yields empty strings rather than exceptions.
            Assert.False(dead.IsConnected);
            Assert.Equal("", dead.GetVersion());
            Assert.Equal("", dead.GetDbServerName());
            Assert.Equal("", dead.GetDbName());
        }

        [Fact]
        public void A2_StationAndPlaceLookups()
        {
            using (var service = new TestService(new { OperatorStationInfo = new[] { Station(100, 1, 2), Station(200, 3), Station(300, 4) } }))
            {
                var client = new BaseClient(service.Url);
                // Place ids from the given stations are joined in station order: 100 gives 1 and
                // 2, and 200 gives 3.
                Assert.Equal(new[] { 1, 2, 3 }, client.GetPPIdsFromOses(new List<int> { 100, 200 }));
                Assert.Equal(new[] { 4 }, client.GetPPIdsFromOses(new List<int> { 300 }));
                Assert.Empty(client.GetPPIdsFromOses(new List<int>()));
                Assert.Equal(200, client.GetOperatorStationIdFromProdplaceId(3));
                Assert.Equal(300, client.GetOperatorStationIdFromProdplaceId(4));
                // A place that belongs to no station maps to 0.
                Assert.Equal(0, client.GetOperatorStationIdFromProdplaceId(9));
                // Station 100 owns places 1 and 2, and the first one, 1, is returned.
                Assert.Equal(1, client.GetProdplaceIdFromOperatorStationId(100));
                Assert.Equal(3, client.GetProdplaceIdFromOperatorStationId(200));
                Assert.Equal(0, client.GetProdplaceIdFromOperatorStationId(999));
            }
        }

        [Fact]
        public void A3_ProdPlacesByOrderId()
        {
            // Order_Id is a comma-separated list. Order 7 appears in "7,8" (place 1) and in "7"
            // (place 3), so the result is {1, 3}. Order 5 appears nowhere and gives an empty
            // result.
            var changeovers = new[]
            {
                new { ProdPlace_Id = 1, Order_Id = "7,8", Product = "A" },
                new { ProdPlace_Id = 2, Order_Id = "9", Product = "B" },
                new { ProdPlace_Id = 3, Order_Id = "7", Product = "C" },
            };
            using (var service = new TestService(new { ProductChangeover = changeovers }))
            {
                var client = new BaseClient(service.Url);
                Assert.Equal(new[] { 1, 3 }, client.GetProdPlacesByOrderId(7));
                Assert.Empty(client.GetProdPlacesByOrderId(5));
            }
        }

        [Fact]
        public void A4_FactoryStructure()
        {
            // Node ids repeat across levels, for example site 1 and place P1, so lookups must go
            // by position in the tree, not by id alone.
            var sites = new[]
            {
                Node(1, "North", Node(10, "Press", Node(100, "OS100", Node(1, "P1"), Node(2, "P2")))),
                Node(2, "South", Node(20, "Weld", Node(200, "OS200", Node(3, "P3")), Node(300, "OS300"))),
            };
            using (var service = new TestService(new { FactoryStructure = sites }))
            {
                var tree = new BaseClient(service.Url).GetFactoryStructure();
                Assert.Equal(new[] { "North", "South" }, tree.Select(s => s.Name));
                var press = tree[0].Children.Single();
                Assert.Equal(10, press.Id);
                Assert.Equal(new[] { "P1", "P2" }, press.Children.Single().Children.Select(p => p.Name));
                // OS300 has no places but is still listed under the area.
                Assert.Equal(new[] { 200, 300 }, tree[1].Children[0].Children.Select(o => o.Id));
                Assert.Equal(3, tree[1].Children[0].Children[0].Children.Single().Id);
            }
        }

        [Fact]
        public void A5_PeriodStrings()
        {
            // Building period strings needs no server, so a dead URL is enough.
            var client = new BaseClient(new AslUrl(DeadUrl()));
            Assert.Equal(ASLPeriodFactory.Duration(ASLPeriodTimeUnit.Minute, 5), client.GetLast5MinPeriodString());
            Assert.Equal(ASLPeriodFactory.Duration(ASLPeriodTimeUnit.Second, 1), client.GetLast1SecondPeriodString());
            Assert.Equal(ASLPeriodFactory.Duration(ASLPeriodTimeUnit.Hour, 8), client.GetLastXHoursPeriodString(8));
            Assert.Equal(ASLPeriodFactory.Combined("max", ASLPeriodFactory.Duration(ASLPeriodTimeUnit.Day, 3), ASL.Abstract.ASLPeriod.CurrentOrder),
                client.GetCurrentOrderLimitedPeriodString(3));
            Assert.Equal(ASLPeriodFactory.Combined("max", "p", ASL.Abstract.ASLPeriod.CurrentOrder), client.GetPeriodLimitedByActiveOrders("p", true));
            Assert.Equal(ASLPeriodFactory.Combined("max", "p", ASL.Abstract.ASLPeriod.CurrentOrdersForEachProdPlace), client.GetPeriodLimitedByActiveOrders("p", false));
            var day = new DateTime(2024, 5, 6);
            Assert.Equal(ASLPeriodFactory.Range(day.AddHours(1), day.AddHours(2)), client.GetQueryPeriodString(new QueryPeriod(day.AddHours(1), day.AddHours(2))));
            // At 10:17:30.250, the last 3 total hours ends at the next whole hour, 11:00, and
            // starts three hours before that, at 08:00.
            var range = new ASLPeriodRange(client.GetLastXTotalHoursPeriodString(day.Add(new TimeSpan(0, 10, 17, 30, 250)), 3));
            Assert.Equal(day.AddHours(8), range.From);
            Assert.Equal(day.AddHours(11), range.To);
        }

        [Fact]
        public void A6_ProdPlaceStatus()
        {
            using (var service = new TestService(new { ProdPlaceStatus = new[] { Status(1), Status(2), Status(3) } }))
            {
                var client = new BaseClient(service.Url);
                var one = client.GetProdPlaceStatus(2, "en").Single();
                Assert.Equal(2, one.Status);
                // Zone comes from TimeZoneId, and DTOBeginTime carries the IANA zone from
                // TimeZone.
                Assert.Equal("FLE", one.Zone);
                Assert.Equal("Europe/Helsinki", one.DTOBeginTime.Value.Zone.Id);
                Assert.Equal(new[] { 1, 3 }, client.GetProdPlaceStatus(new List<int> { 1, 3 }, "en").Select(s => s.ProdPlace_Id));
            }
        }

        // Runs the wrapper on the list client of the given places; the log gets one letter per handler that ran.
        static ProdPlaceStatusDTO Single(string url, string ids, Func<ProdPlaceStatusDTO, bool> match, List<string> log, out List<ProdPlaceStatusDTO> list)
        {
            // A failed list call gives null, and a failed single-item pick gives a marker row with
            // id -1.
            var wrapper = new ProdPlaceStatusClient(url, ids, false, 0).As()
                .OnRequestFailed(e => log.Add("throws"))
                .OnGetResponseFailed(c => log.Add("no response"))
                .OnNullData(r => log.Add(r.ResponseInfo.IsSuccess ? "no data" : "unsuccessful"))
                .OnDataEmptyList(() => log.Add("empty"))
                .OnSingleItemFailed(() => log.Add("not single"))
                .ValueWhenFailed(() => null)
                .ListItemWhenFailed(() => new ProdPlaceStatusDTO { ProdPlace_Id = -1 });
            list = wrapper.GetData("en");
            return wrapper.GetSingleListItem(match);
        }

        [Fact]
        public void A7_GuardedCallHandlersAndFallbacks()
        {
            using (var service = new TestService(new { ProdPlaceStatus = new[] { Status(1), Status(2) }, ASLVersion = new object[0] }))
            {
                var url = service.Url.Value;
                var log = new List<string>();
                // Only place 2 matches the predicate, so the pick succeeds and no handler runs.
                Assert.Equal(2, Single(url, "1,2", s => s.ProdPlace_Id == 2, log, out var list).ProdPlace_Id);
                Assert.Equal(2, list.Count);
                Assert.Empty(log);
                // Both rows match, so the pick is not single: it logs "not single" and returns the
                // -1 marker.
                Assert.Equal(-1, Single(url, "1,2", s => true, log, out _).ProdPlace_Id);
                // An unknown place gives an empty list. Only "empty" is logged, not "not single",
                // and the pick still returns the marker.
                Assert.Equal(-1, Single(url, "5", s => true, log, out list).ProdPlace_Id);
                Assert.Empty(list);
                Assert.Equal(new[] { "not single", "empty" }, log);

                log.Clear();
                // With no server, both GetData and the pick log "no response", and the list falls
                // back to null.
                Assert.Equal(-1, Single(DeadUrl(), "1", s => true, log, out list).ProdPlace_Id);
                Assert.Null(list);
                Assert.Equal(new[] { "no response", "no response" }, log);

                log.Clear();
                var fallback = new ASLVersionDTO();
                // An empty table is a successful answer with no data, while the bad "/x" path is
                // unsuccessful. Both calls return the same fallback instance.
                Assert.Same(fallback, new ASLVersionClient(url).As().OnNullData(r => log.Add(r.ResponseInfo.IsSuccess ? "no data" : "unsuccessful")).ValueWhenFailed(() => fallback).GetData());
                Assert.Same(fallback, new ASLVersionClient(url + "/x").As().OnNullData(r => log.Add(r.ResponseInfo.IsSuccess ? "no data" : "unsuccessful")).ValueWhenFailed(() => fallback).GetData());
                Assert.Equal(new[] { "no data", "unsuccessful" }, log);
            }
        }

        [Fact]
        public void RetriesAndFailedAnswers()
        {
            using (var service = new TestService(new { ASLVersion = new object[0] }))
            {
                var log = new RequestLog();
                service.Server.Log = log;
                var client = new BaseClient(service.Url);
                // An empty version table counts as not connected, and the probe shows as a single
                // logged request.
                Assert.False(client.IsConnected);
                Assert.Single(log.ToString().Trim().Split('\n'));
                // Clears the log so only the requests from the calls below are counted.
                log.GetStringBuilder().Clear();
                Assert.Empty(client.GetFactoryStructure());
                Assert.Null(client.GetProdPlacesByOrderId(7));
                Assert.Empty(client.GetProdPlaceStatus(1, "en"));
                Assert.Empty(client.GetPPIdsFromOses(new List<int> { 1 }));
                Assert.Equal(0, client.GetOperatorStationIdFromProdplaceId(1));
                var lines = log.ToString().Trim().Split('\n');
                // Every table is missing, so every request ends in 404. Factory structure and
                // order lookup make one request each, and the last three calls make three requests
                // each, giving 11 in all.
                Assert.Equal(1 + 1 + 3 + 3 + 3, lines.Length);
                Assert.All(lines, l => Assert.EndsWith("-> 404", l.Trim()));
            }
        }
    }
}
