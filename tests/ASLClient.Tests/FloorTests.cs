/*
 * Checks the floor overview, order, team, info-bar popup, machine overview and PSI clients against
 * a TestService that answers with the anonymous records built here. The service finds records by
 * their top-level property names, which match the routes the clients ask, such as OEE or
 * OrderInfoDetailed. Each test builds records with the small factories, starts a service, points a
 * client at service.Url and checks the mapped figures. Several tests attach a RequestLog through
 * Watch and search the logged request lines to prove which query was sent, or that none was.
 * Records are changed only while holding service.Server.SyncRoot.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BRATAFEN.BL.Common.Classes;
using Xunit;

namespace ASLClient.Tests
{
    public class FloorTests
    {
        /// <summary>
        /// Lang is the language passed to every client call. Berlin is the TimeZone of every timed
        /// record, so parsed times come back in that zone.
        /// </summary>
        private const string Lang = "en-US";
        private const string Berlin = "Europe/Berlin";

        /// <summary>
        /// Ids() with no arguments gives an empty list, which the tests use to check the
        /// empty-input rules of each client.
        /// </summary>
        private static List<int> Ids(params int[] ids) => ids.ToList();

        /// <summary>
        /// Given to the clients whose constructors take an AxLog. The floor and order clients are
        /// built without one.
        /// </summary>
        private static AxLog Logger => AxLog.Logger("FloorTests", false);

        /// <summary>Writes one line per request the server answers; Requests reads them unescaped.</summary>
        private static StringWriter Watch(TestService service)
        {
            // The log is attached only here, after the setup calls, so requests made before Watch
            // is called do not show up in it.
            var writer = new RequestLog();
            service.Server.Log = writer;
            return writer;
        }

        /// <summary>
        /// Query values are percent-encoded in the log, as the "%2C" commas in LivePanelTests show.
        /// Unescaping first lets the Contains checks use plain text such as "max(last(7
        /// daykp);ActiveOrders)".
        /// </summary>
        private static string Requests(StringWriter log) => Uri.UnescapeDataString(log.ToString());

        /// <summary>
        /// The id also gives the number "PO-" + id, so Order(31, 3, 200) is order PO-31 on place 3,
        /// held by station 200. D1 checks the CS2 fields through GetActiveOrderDetails.
        /// </summary>
        private static object Order(long id, int pp, int os = 100) => new
        {
            Order_Id = id, Order_No = "PO-" + id, ProdPlace_Id = pp, ProdPlaceDes = "Place " + pp, OperatorStation_Id = os,
            Active = true, StartTime = "2024-05-06T06:00:00", TimeZone = Berlin, CS2 = "red", CS2Name = "Colour"
        };

        /// <summary>
        /// The shape of OrderInfo records, which name the number OrderNumber rather than Order_No.
        /// </summary>
        private static object SimpleOrder(long id, int pp) => new { Order_Id = id, OrderNumber = "PO-" + id, ProdPlace_Id = pp, ProdPlaceDes = "Place " + pp };

        /// <summary>
        /// Lists the station's places twice: as the comma-joined ProdPlaceIDs string ("1,2" for
        /// places 1 and 2) and as nested ProdPlaces objects. The flags fill HasActiveOrder and
        /// SupportsMultipleOrders.
        /// </summary>
        private static object Station(int id, bool active, bool multi, params int[] places) => new
        {
            OperatorStation_Id = id, ProdPlaceIDs = string.Join(",", places), OperatorStations = new[]
            {
                new { OperatorStationID = id, HasActiveOrder = active, SupportsMultipleOrders = multi, ProdPlaces = places.Select(p => new { ProdPlaceID = p }).ToArray() }
            }
        };

        /// <summary>
        /// The place is derived by integer division, so orders 11 and 12 both sit on place 1.
        /// GoalCycleTime, AmountPerUnit and OrderSpecificCost are absent, and D4 checks the values
        /// the client fills in for them (1, 1 and 0).
        /// </summary>
        private static object Stat(long id, double oee, double produced) =>
            new { Order_Id = id, OrderNumber = "PO-" + id, ProdPlace_Id = (int)id / 10, OEE = oee, EstimatedAmount = 200.0, TotalProducedAmount = produced, PaceInSeconds = 2.0, PaceGoalInSeconds = 3.0 };

        /// <summary>
        /// A team calendar entry from hour `from` to hour `to` of one day. A null `to` leaves
        /// EndTime null, giving the open entry that the failing-mapper test adds. Duration stays
        /// 28800 whatever the hours are.
        /// </summary>
        private static object Event(int pp, int team, string name, int from, int? to) => new
        {
            ProdPlace_Id = pp, Team_Id = team, TeamName = name, StartTime = $"2024-05-06T{from:00}:00:00",
            EndTime = to.HasValue ? $"2024-05-06T{to:00}:00:00" : null, Duration = 28800.0, TimeZone = Berlin
        };

        /// <summary>
        /// DTTypeId is lossType + 10, so every loss type has its own type id. The loss types decide
        /// which rows D7 keeps.
        /// </summary>
        private static object Downtime(int pp, int lossType, double seconds, string name) =>
            new { ProdPlace_Id = pp, DTTypeId = lossType + 10, DTTypeName = name, LossType = lossType, DowntimeTime = seconds, BeginTime = "2024-05-06T09:00:00", TimeZone = Berlin };

        /// <summary>Place 1 runs one order (changeover of 400 s), place 3 two (200 and 300 s); place 9 is unknown.</summary>
        private static object Floor() => new
        {
            ProdPlaceStatus = new[] { new { ProdPlace_Id = 1, Status = 1 }, new { ProdPlace_Id = 3, Status = 2 } },
            OEE = new[] { new { ProdPlace_Id = 1, OEE = 0.8 }, new { ProdPlace_Id = 3, OEE = 0.6 } },
            Speed = new[] { new { ProdPlace_Id = 1, Speed = 10.5 }, new { ProdPlace_Id = 3, Speed = 2.0 } },
            SpeedGoal = new[] { new { ProdPlace_Id = 1, SpeedGoal = 12.0 }, new { ProdPlace_Id = 3, SpeedGoal = 3.0 } },
            PaceWithGoal = new[] { new { ProdPlace_Id = 1, Pace = 9.0 }, new { ProdPlace_Id = 3, Pace = 1.5 } },
            LastDTOsWithCSFields = new[] { Downtime(1, 1, 60, "Jam"), Downtime(3, 2, 30, "Tool") },
            ChangeOverTime = new[]
            {
                new { ProdPlace_Id = 1, ChangeOverTime = 400, AverageChangeOverTime = 100, Count = 1 },
                new { ProdPlace_Id = 3, ChangeOverTime = 200, AverageChangeOverTime = 150, Count = 2 },
                new { ProdPlace_Id = 3, ChangeOverTime = 300, AverageChangeOverTime = 250, Count = 1 }
            },
            OrderInfoDetailed = new[] { Order(11, 1), Order(31, 3, 200), Order(32, 3, 200) },
            OperatorStationInfo = new[] { Station(100, true, false, 1), Station(200, true, true, 3) }
        };

        /// <summary>Figures of places 1 and 2 for the machine overview and the PSI pages.</summary>
        private static object Machines() => new
        {
            OEE = new[] { new { ProdPlace_Id = 1, OEE = 0.75 }, new { ProdPlace_Id = 2, OEE = 0.5 } },
            AmountWithGoal = new[]
            {
                new { ProdPlace_Id = 1, TotalProducedAmount = 500, AmountGoal = 600, Units = "pcs" },
                new { ProdPlace_Id = 2, TotalProducedAmount = 50, AmountGoal = 60, Units = "kg" }
            },
            PeriodDates = new[]
            {
                new { ProdPlace_Id = 1, FromDate = "2024-05-06T06:00:00", ToDate = "2024-05-06T22:00:00", Duration = 57600.0, TimeZone = Berlin },
                new { ProdPlace_Id = 2, FromDate = "2024-05-05T06:00:00", ToDate = "2024-05-05T14:00:00", Duration = 28800.0, TimeZone = Berlin }
            },
            TeamCalendar = new[] { Event(1, 2, "Late", 14, 22), Event(1, 1, "Early", 6, 14), Event(2, 3, "Night", 5, 13) },
            DTTypesWithMostDTTimes = new[] { Downtime(1, 1, 600, "Jam"), Downtime(1, 2, 300, "Setup"), Downtime(1, 3, 900, "Break"), Downtime(2, 1, 60, "Jam") },
            DTOFilteredList = new[] { Downtime(1, 1, 600, "Jam"), Downtime(1, 2, 300, "Setup"), Downtime(1, 7, 900, "Other"), Downtime(2, 1, 1200, "Jam") },
            AmountHistory = new[]
            {
                new { ProdPlace_Id = 1, StartOfPeriod = "2024-05-06T06:00:00", EndOfPeriod = "2024-05-06T07:00:00", TotalProducedAmount = 40.0, TimeZone = Berlin },
                new { ProdPlace_Id = 1, StartOfPeriod = "2024-05-06T07:00:00", EndOfPeriod = "2024-05-06T08:00:00", TotalProducedAmount = 55.0, TimeZone = Berlin },
                new { ProdPlace_Id = 2, StartOfPeriod = "2024-05-06T06:00:00", EndOfPeriod = "2024-05-06T07:00:00", TotalProducedAmount = 9.0, TimeZone = Berlin }
            },
            Speed = new[] { new { ProdPlace_Id = 1, Speed = 10.5 }, new { ProdPlace_Id = 3, Speed = 2.0 } },
            OrderInfoDetailed = new[] { Order(11, 1), Order(31, 3, 200), Order(32, 3, 200) }
        };

        /// <summary>
        /// Place 9 has no records at all. Each list therefore holds only places 1 and 3, in record
        /// order, and the changeover list keeps both rows of place 3 (400, then 200 and 300).
        /// </summary>
        [Fact]
        public void D1_FloorFigures()
        {
            using (var service = new TestService(Floor()))
            {
                var client = new FOClient(service.Url);
                var places = Ids(1, 3, 9);
                Assert.Equal(new double?[] { 0.8, 0.6 }, client.GetOee(places, "Today", Lang).Select(o => o.OEE));
                Assert.Equal(new[] { 10.5, 2.0 }, client.GetSpeedForLast5Min(places, Lang).Select(s => s.SpeedInDefaultUnits));
                Assert.Equal(new[] { 9.0, 1.5 }, client.GetPaceWithGoalForLast5Min(places, Lang).Select(p => p.Pace));
                Assert.Equal(new[] { "Jam", "Tool" }, client.GetDtoWithCSForLastSecond(places, Lang).Select(d => d.DTTypeName));
                Assert.Equal(new[] { 400.0, 200.0, 300.0 }, client.GetChangeOverForActiveOrderBatch(places, Lang).Select(c => c.ChangeOverInSeconds));
                Assert.Equal(new[] { "PO-31", "PO-32" }, client.GetActiveOrderDetails(3, Lang).Select(o => o.OrderNo));
                // The CS2 name and value of the first order on place 3 are carried through
                // unchanged.
                Assert.Equal(("Colour", "red"), (client.GetActiveOrderDetails(3, Lang)[0].CS2Name, client.GetActiveOrderDetails(3, Lang)[0].CS2));
                // The list overload returns every order of all the given places in record order.
                // An unknown place gives an empty list, not null.
                Assert.Equal(new long[] { 11, 31, 32 }, client.GetActiveOrderDetails(places, Lang).Select(o => o.OrderId));
                Assert.Empty(client.GetActiveOrderDetails(9, Lang));
            }
        }

        /// <summary>
        /// Ids 0 and -2 get no entry. Place 1 still gets one even when the server has nothing (see
        /// D_UnsuccessfulAnswersLeaveFiguresEmpty), so it is the id, not the data, that decides
        /// which keys appear.
        /// </summary>
        [Fact]
        public void D2_FloorOverviewPerPlace()
        {
            using (var service = new TestService(Floor()))
            {
                var client = new FOClient(service.Url);
                var data = client.GetData(Ids(0, 1, -2, 3), "Today", Lang);
                Assert.Equal(new[] { 1, 3 }, data.Keys);

                // Station 100 does not support multiple orders. The one order goes to
                // SingleOrderInfo and the list stays empty.
                var single = data[1];
                Assert.False(single.SupportsMultipleOrders);
                Assert.Equal("PO-11", single.SingleOrderInfo.OrderNo);
                Assert.Empty(single.MultipleOrdersInfo);
                Assert.Equal(1, single.ProdPlaceStatus.Status);
                Assert.Equal(10.5, single.Speed.SpeedInDefaultUnits);
                Assert.Equal(12.0, single.SpeedGoal.SpeedValueGoal);
                Assert.Equal(9.0, single.PaceLast5MinWithGoal.Pace);
                Assert.Equal("Jam", single.Dto.DTTypeName);
                Assert.Equal(0.8, single.Oee.OEE);
                Assert.Equal(400, single.ChangeOverTimeInfo.ChangeOverInSeconds);

                // Station 200 supports multiple orders. SingleOrderInfo stays null and both orders
                // of place 3 go to the list.
                var multi = data[3];
                Assert.True(multi.SupportsMultipleOrders);
                Assert.Null(multi.SingleOrderInfo);
                Assert.Equal(new[] { "PO-31", "PO-32" }, multi.MultipleOrdersInfo.Select(o => o.OrderNo));
                // Place 3 has two changeover rows: 200 s (average 150, count 2) and 300 s (average
                // 250, count 1). The expected figures are 300 s from the second row with average
                // 150 s and count 2 from the first, and MachineId is set to the place id 3.
                var cot = multi.ChangeOverTimeInfo;
                Assert.Equal((300.0, 150.0, 2, 3), (cot.ChangeOverInSeconds, cot.AverageChangeOverTime.TotalSeconds, cot.Count, cot.MachineId));
                Assert.Equal(2, multi.ProdPlaceStatus.Status);

                // Station 200 leads to place 3 through OperatorStationInfo. An unknown station
                // gives an empty dictionary.
                Assert.Equal(new[] { 3 }, client.GetDataByOses("Today", Ids(200), Lang).Keys);
                Assert.Empty(client.GetDataByOses("Today", Ids(999), Lang));
            }
        }

        /// <summary>
        /// OrderClient reads detailed orders for place lookups, the station records for the active
        /// order of a station, and OrderInfo for active orders on places.
        /// </summary>
        [Fact]
        public void D3_OrdersOnPlaces()
        {
            using (var service = new TestService(new
            {
                OperatorStationInfo = new[] { Station(100, true, false, 1), Station(200, true, true, 3) },
                OrderInfoDetailed = new[] { Order(11, 1), Order(31, 3, 200), Order(32, 3, 200) },
                OrderInfo = new[] { SimpleOrder(11, 1), SimpleOrder(31, 3) }
            }))
            {
                var client = new OrderClient(service.Url);
                Assert.Equal(new long[] { 31, 32 }, client.GetOrderDetailsByProdplaceId(3, Lang).Select(o => o.OrderId));
                Assert.Equal(new long[] { 11, 31, 32 }, client.GetOrderDetailsByProdplaceIds(Ids(1, 3), Lang).Select(o => o.OrderId));
                Assert.Equal(11, client.GetActiveOrderDetails(100).OrderId);
                // Station 200 has orders 31 and 32 on its place, so no single order is returned.
                Assert.Null(client.GetActiveOrderDetails(200)); // two orders on its place: no single one
                Assert.Null(client.GetActiveOrderDetails(999));
                // Only two OrderInfo records exist, so only PO-11 and PO-31 come back, even though
                // place 3 has two detailed orders.
                Assert.Equal(new[] { "PO-11", "PO-31" }, client.GetActiveOrdersOnProdPlaces(Ids(1, 3)).Select(o => o.OrderNumber));

                // An empty place list still sends a request, with ProdPlace_Id=0, and gives a
                // non-null result.
                var log = Watch(service);
                Assert.NotNull(client.GetActiveOrdersOnProdPlaces(Ids()));
                Assert.Contains("GET /OrderInfo?ProdPlace_Id=0 ", Requests(log));
            }
        }

        /// <summary>
        /// Order 11 has two statistic records (OEE 0.7 and 0.5) and order 99 has none.
        /// </summary>
        [Fact]
        public void D4_ActivatedOrdersStatistics()
        {
            using (var service = new TestService(new { OrderStatistics = new[] { Stat(11, 0.7, 100), Stat(11, 0.5, 90), Stat(12, 0.9, 40) } }))
            {
                var client = new OrderClient(service.Url);
                var stats = client.GetActivatedOrdersDetails(Ids(11, 12, 99));
                // The first record of order 11 wins and order 99 is left out, so the ids are 11
                // and 12 with OEE 0.7 and 0.9.
                Assert.Equal(new long?[] { 11, 12 }, stats.Select(s => s.OrderId));
                Assert.Equal(new[] { 0.7, 0.9 }, stats.Select(s => s.OEE));
                Assert.Equal((1.0, 1.0, 0.0), (stats[0].GoalCycleTime, stats[0].AmountPerUnit, stats[0].OrderSpecificCost)); // missing values
                Assert.Equal((2.0, 3.0), (stats[0].PaceInSeconds, stats[0].PaceGoalInSeconds));
                // An empty id list gives null here, unlike GetActiveOrdersOnProdPlaces, which
                // still asks the server.
                Assert.Null(client.GetActivatedOrdersDetails(Ids()));

                Assert.Equal("PO-12", client.GetActivatedOrderDetails(12, true).OrderNumber);
                Assert.Null(client.GetActivatedOrderDetails(99));
                var withAmounts = client.GetActivatedOrderDetailsWithOEEAmounts(11);
                // Again the first record of order 11 is used: OEE 0.7, produced 100 and estimated
                // 200.
                Assert.Equal((0.7, 100.0, 200.0), (withAmounts.OEE, withAmounts.TotalProducedAmount, withAmounts.EstimatedAmount));

                // Id 0 returns null without any request, so the log stays empty.
                var log = Watch(service);
                Assert.Null(client.GetActivatedOrderDetails(0));
                Assert.Null(client.GetActivatedOrderDetailsWithOEEAmounts(0));
                Assert.Equal("", log.ToString());
            }
        }

        [Fact]
        public void D5_CurrentTeamName()
        {
            // Each place maps to its own TeamInfo record. A place without a record gives null.
            using (var service = new TestService(new { TeamInfo = new[] { new { ProdPlace_Id = 1, TeamName = "Red" }, new { ProdPlace_Id = 3, TeamName = "Blue" } } }))
            {
                var client = new TeamClient(service.Url, Logger);
                Assert.Equal("Red", client.GetCurrentTeamName(1));
                Assert.Equal("Blue", client.GetCurrentTeamName(3));
                Assert.Null(client.GetCurrentTeamName(9));
            }
        }

        /// <summary>
        /// Station 100 holds places 1 and 2, station 200 holds place 3, and station 300 holds place
        /// 4 but has no active order.
        /// </summary>
        [Fact]
        public void D6_PlacesOfStationsActiveOrders()
        {
            using (var service = new TestService(new
            {
                OperatorStationInfo = new[] { Station(100, true, false, 1, 2), Station(200, true, true, 3), Station(300, false, false, 4) },
                OrderInfo = new[] { SimpleOrder(11, 1), SimpleOrder(31, 3), SimpleOrder(32, 3), SimpleOrder(41, 4) }
            }))
            {
                var client = new InfoBarPopupsClient(service.Url, Logger);
                // One entry is expected per active order: place 1 once (place 2 has no order) and
                // place 3 twice for orders 31 and 32. Station 300 is skipped even though order 41
                // is on its place.
                var places = client.GetActiveOrderPPs(Ids(100, 200, 300), 0);
                Assert.Equal(new[] { (1, "Place 1", false), (3, "Place 3", true), (3, "Place 3", true) },
                    places.Select(p => (p.ProdPlace_Id, p.ProdPlaceName, p.SupportsMultipleOrders)));
                Assert.Empty(client.GetActiveOrderPPs(Ids(999), 0));
            }
        }

        /// <summary>
        /// The machine overview gathers OEE, amounts, period, team and downtime figures of one
        /// place.
        /// </summary>
        [Fact]
        public void D7_MachineOverviewForPeriod()
        {
            using (var service = new TestService(Machines()))
            {
                var client = new MOClient(service.Url, Logger);
                var period = new QueryPeriod(new DateTime(2024, 5, 6, 6, 0, 0), new DateTime(2024, 5, 6, 22, 0, 0));
                var data = client.GetData(1, period, 0, Lang, Ids(1, 2));
                Assert.Equal(0.75, data.OEE.OEE);
                Assert.Equal((500m, 600m, "pcs", 1), (data.Amounts.TotalProducedAmount, data.Amounts.AmountGoal, data.Amounts.Units, data.Amounts.Machine_Id));
                Assert.Equal((6, 22, 57600.0), (data.Periods.FromDate.Hour, data.Periods.ToDate.Hour, data.Periods.Duration));
                // Place 1 has a Late entry listed before an Early one. Early is expected, so the
                // team is not chosen by record order.
                Assert.Equal("Early", data.Team.TeamName);
                // Of place 1's downtime types, Jam (loss 1) and Setup (loss 2) are kept and Break
                // (loss 3) is dropped.
                Assert.Equal(new[] { "Jam", "Setup" }, data.Dttypes.Select(d => d.DTTypeName));
                // 15 matches 900 seconds expressed in minutes. Place 2's 1200-second row is not
                // counted.
                Assert.Equal(15, data.DtosDuration);

                // Without the place list, no downtime figures are filled, even though place 2 has
                // a Jam record: the types are empty and the duration is 0.
                var plain = client.GetData(2, period, 0, Lang);
                Assert.Equal((0.5, "Night", 5), (plain.OEE.OEE, plain.Team.TeamName, plain.Periods.FromDate.Day));
                Assert.Empty(plain.Dttypes);
                Assert.Equal(0, plain.DtosDuration);
            }
        }

        [Fact]
        public void D8_PsiFiguresForPeriod()
        {
            using (var service = new TestService(Machines()))
            {
                // The PSI page for place 1 combines the same sources as the machine overview, plus
                // amount history and speed.
                var data = new PSIClient(service.Url, Logger).GetDataByPeriod(1, "Today", 0, Lang);
                Assert.Equal(0.75, data.OEE.OEE);
                Assert.Equal(500m, data.Amounts.TotalProducedAmount);
                Assert.Equal(22, data.Period.ToDate.Hour);
                Assert.Equal("Early", data.Team.TeamName);
                Assert.Equal(new[] { "Jam", "Setup" }, data.DTOs.Select(d => d.DTTypeName));
                // Only the two hourly amount rows of place 1 are returned; place 2's row is left
                // out.
                Assert.Equal(new[] { 40.0, 55.0 }, data.AmountHistory.Select(a => a.TotalProducedAmount));
                Assert.Equal(10.5, data.SpeedData.SpeedInDefaultUnits);
            }
        }

        /// <summary>
        /// The boolean chooses between the active-orders periods and the current-order period. The
        /// 7 appears inside the speed period string.
        /// </summary>
        [Fact]
        public void D9_PsiFiguresForActiveOrders()
        {
            using (var service = new TestService(Machines()))
            {
                var client = new PSIClient(service.Url, Logger);
                var log = Watch(service);
                var multi = client.GetDataByOrders(3, 0, true, 7, Lang);
                Assert.Equal(new long[] { 31, 32 }, multi.ActiveOrders.Select(o => o.OrderId));
                Assert.Equal(2.0, multi.SpeedData.SpeedInDefaultUnits);
                // With multiple orders, amounts use Period=ActiveOrders and speed uses the
                // max(...) period built from the 7 passed in.
                Assert.Contains("/AmountWithGoal?ProdPlace_Id=3&Period=ActiveOrders ", Requests(log));
                Assert.Contains("/Speed?ProdPlace_Id=3&Period=max(last(7 daykp);ActiveOrders) ", Requests(log));

                // The single-order form reads one active order and asks PeriodDates with
                // Period=CurrentOrder.
                var single = client.GetDataByOrders(1, 0, false, 7, Lang);
                Assert.Equal(new long[] { 11 }, single.ActiveOrders.Select(o => o.OrderId));
                Assert.Equal((500m, 6), (single.Amounts.TotalProducedAmount, single.Period.FromDate.Hour));
                Assert.Equal(10.5, single.SpeedData.SpeedInDefaultUnits);
                Assert.Contains("/PeriodDates?ProdPlace_Id=1&Period=CurrentOrder ", Requests(log));
            }
        }

        /// <summary>
        /// The service has no routes, so every request fails. The test records how each client
        /// reports that.
        /// </summary>
        [Fact]
        public void D_UnsuccessfulAnswersLeaveFiguresEmpty()
        {
            using (var service = new TestService(new { }))
            {
                var floor = new FOClient(service.Url);
                // Failure conventions differ between calls: GetOee gives null, while
                // GetSpeedForLast5Min gives an empty list.
                Assert.Null(floor.GetOee(Ids(1), "Today", Lang));
                Assert.Empty(floor.GetSpeedForLast5Min(Ids(1), Lang));
                // GetData still keys place 1 and leaves all of its figures null or false.
                var place = floor.GetData(Ids(1), "Today", Lang)[1];
                Assert.True(place.Oee == null && place.Speed == null && place.SingleOrderInfo == null && !place.SupportsMultipleOrders);

                Assert.Empty(new OrderClient(service.Url).GetActiveOrdersOnProdPlaces(Ids(1)));
                Assert.Null(new TeamClient(service.Url, Logger).GetCurrentTeamName(1));
                // The PSI page leaves its single figures null but gives an empty DTO list.
                var psi = new PSIClient(service.Url, Logger).GetDataByPeriod(1, "Today", 0, Lang);
                Assert.True(psi.OEE == null && psi.Team == null && psi.AmountHistory == null && psi.SpeedData == null);
                Assert.Empty(psi.DTOs);
            }
        }

        /// <summary>
        /// FOClient keeps earlier answers, while OrderClient asks every time.
        /// </summary>
        [Fact]
        public void D_FloorFiguresAreCachedOrderListsAreNot()
        {
            using (var service = new TestService(Floor()))
            {
                var floor = new FOClient(service.Url);
                var orders = new OrderClient(service.Url);
                // The first calls fill FOClient's store for "Today" and read the order list once.
                Assert.Equal(0.8, floor.GetOee(Ids(1), "Today", Lang)[0].OEE);
                Assert.Equal("PO-11", orders.GetOrderDetailsByProdplaceIds(Ids(1), Lang)[0].OrderNo);
                lock (service.Server.SyncRoot)
                {
                    service.Records("OEE")[0]["OEE"] = 0.1;
                    service.Records("OrderInfoDetailed")[0]["Order_No"] = "PO-11b";
                }
                // "Today" still gives the stored 0.8. "Yesterday" is a different period, so it is
                // not stored yet and returns the changed 0.1.
                Assert.Equal(0.8, floor.GetOee(Ids(1), "Today", Lang)[0].OEE);
                Assert.Equal(0.1, floor.GetOee(Ids(1), "Yesterday", Lang)[0].OEE);
                // The order list is read again and shows the changed number.
                Assert.Equal("PO-11b", orders.GetOrderDetailsByProdplaceIds(Ids(1), Lang)[0].OrderNo);
            }
        }

        /// <summary>
        /// An open calendar entry (EndTime null) makes the team mapping fail.
        /// </summary>
        [Fact]
        public void D_FailingMapperEmptiesMachineOverviewButKeepsPsiFiguresSoFar()
        {
            using (var service = new TestService(Machines()))
            {
                lock (service.Server.SyncRoot)
                    service.Records("TeamCalendar").Add(Newtonsoft.Json.Linq.JObject.FromObject(Event(1, 4, "Open", 23, null)));
                var mo = new MOClient(service.Url, Logger).GetData(1, new QueryPeriod(DateTime.Today, DateTime.Now), 0, Lang, Ids(1));
                // The machine overview leaves every figure null once the team mapping fails.
                Assert.True(mo.OEE == null && mo.Amounts == null && mo.Team == null && mo.Dttypes == null);

                var psi = new PSIClient(service.Url, Logger).GetDataByPeriod(1, "Today", 0, Lang);
                // The PSI page keeps OEE, amounts and period, which are filled before the team.
                // The team, downtimes and speed stay null, and DTOs is null here rather than
                // empty.
                Assert.Equal((0.75, 500m, 22), (psi.OEE.OEE, psi.Amounts.TotalProducedAmount, psi.Period.ToDate.Hour));
                Assert.True(psi.Team == null && psi.DTOs == null && psi.SpeedData == null);
            }
        }
    }
}
