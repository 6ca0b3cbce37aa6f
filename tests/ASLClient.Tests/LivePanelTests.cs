/*
 * Checks the live-panel clients. The info bar returns orders at once and fetches further figures
 * in the background, merging them into later calls. The machine page asks only the services its
 * field list needs. The extended order attribute client resolves used CS fields and values per
 * station. Start attaches a RequestLog before the first call. Asked turns the log into a sorted,
 * distinct list of paths, keeping the Period parameter when there is one, and Count counts
 * requests to one route. Background work is awaited with WaitFor plus a short sleep before results
 * are read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using BRATAFEN.BL.Common.Classes;
using Translation;
using Xunit;
using F = BRATAFEN.Data.Entities.MachineInfoConfigFields;

namespace ASLClient.Tests
{
    public class LivePanelTests
    {
        // The server stand-in answers on the same thread pool as the library's background fetches.
        static LivePanelTests() => ThreadPool.SetMinThreads(32, 32);

        /// <summary>
        /// Unlike the floor tests, this station record has no ProdPlaceIDs string and no
        /// multiple-orders flag.
        /// </summary>
        static object Station(int id, bool active, params int[] places) => new { OperatorStation_Id = id, OperatorStations = new[] {
            new { OperatorStationID = id, HasActiveOrder = active, ProdPlaces = places.Select(p => new { ProdPlaceID = p }) } } };

        /// <summary>
        /// Station 10 is active with places 2 and 1, in that order. Station 11 is inactive with
        /// place 3. Station 12 is active with place 4.
        /// </summary>
        static object[] Stations() => new[] { Station(10, true, 2, 1), Station(11, false, 3), Station(12, true, 4) };

        /// <summary>
        /// RiggTime 600 and GoalCycleTimeMachine 4 show up in E2 as PlannedChangeOver 600 and
        /// MachineCycleTimeGoal 4 (or 2 for two parallel orders). The type argument fills
        /// MultipleOrdersType.
        /// </summary>
        static object Order(long id, int pp, string no, int amountPerUnit = 1, double? estimated = null, int? type = null) =>
            new { Order_Id = id, ProdPlace_Id = pp, Order_No = no, ProductNo = "A" + id, ProdPlaceDes = "M" + pp, AmountPerUnit = amountPerUnit,
                  EstimatedAmount = estimated, MultipleOrdersType = type, RiggTime = 600, GoalCycleTimeMachine = 4.0 };

        /// <summary>
        /// All values belong to order 100 and share one Updated time, which E4 reads in the
        /// station's zone.
        /// </summary>
        static object History(int os, string zone, params string[] values) => new { OperatorStation_Id = os, CurrentOrder_Id = 100, TimeZoneId = zone,
            Values = values.Select(v => new { Order_Id = 100, Updated = "2024-05-01T10:00:00", Value = v }) };

        /// <summary>
        /// The log is attached before any client exists, so it sees every request. The caller
        /// disposes the service.
        /// </summary>
        static (TestService, StringWriter) Start(object data)
        {
            var service = new TestService(data);
            var log = new RequestLog();
            service.Server.Log = log;
            return (service, log);
        }

        /// <summary>
        /// For example, "GET /OEE?ProdPlace_Id=1&amp;Period=WeekByMoscowTime" becomes
        /// "/OEE?Period=WeekByMoscowTime" and "GET /TeamInfo?ProdPlace_Id=1" becomes "/TeamInfo".
        /// Distinct makes a route asked twice count once.
        /// </summary>
        static string[] Asked(StringWriter log) => Regex.Matches(log.ToString(), @"^\w+ (/[^? ]*)(?:\S*?[?&](Period=\w+))?", RegexOptions.Multiline)
            .Cast<Match>().Select(m => m.Groups[1].Value + (m.Groups[2].Success ? "?" + m.Groups[2].Value : "")).Distinct().OrderBy(r => r).ToArray();

        /// <summary>
        /// Polls up to 100 times at 50 ms, about five seconds. On timeout it returns silently, and
        /// the asserts that follow then fail.
        /// </summary>
        static void WaitFor(Func<bool> done)
        {
            for (var i = 0; i < 100 && !done(); i++) Thread.Sleep(50);
        }

        static DtoMachineInfo.Client Page(TestService service) => new DtoMachineInfo.Client(service.Url, new GlobalizationInfo { Language = "en" });

        /// <summary>
        /// The first call gives orders from the station, order and status answers. The second call
        /// gets the background figures merged in.
        /// </summary>
        [Fact]
        public void E1_InfoBarMergesBackgroundFigures()
        {
            var data = new
            {
                OperatorStationInfo = Stations(),
                PeriodDates = new object[] {
                    new { ProdPlace_Id = 1, PeriodKeyId = 100, Period = "order" }, new { ProdPlace_Id = 2, PeriodKeyId = 200, Period = "order" },
                    new { ProdPlace_Id = 1, PeriodKeyId = 1, Period = "hour" }, new { ProdPlace_Id = 1, PeriodKeyId = 1, Period = "week" },
                    new { ProdPlace_Id = 2, PeriodKeyId = 1, Period = "shift" } },
                OrderInfoDetailed = new object[] {
                    new { Order_Id = 100, ProdPlace_Id = 1, Order_No = "O100", StartTime = DateTime.Now.AddDays(-9), TimeZone = "Europe/Berlin" },
                    new { Order_Id = 200, ProdPlace_Id = 2, Order_No = "O200", StatusColor = "red" },
                    new { Order_Id = 300, ProdPlace_Id = 3, Order_No = "O300" }, new { Order_Id = 400, ProdPlace_Id = 4, Order_No = "O400" } },
                ProdPlaceStatus = new object[] { new { ProdPlace_Id = 1, Status = 1, Color = "green" } },
                Amount = new object[] {
                    new { ProdPlace_Id = 1, PeriodKeyId = 100, Period = "order", TotalProducedAmount = 50.0, Units = "pcs" },
                    new { ProdPlace_Id = 2, PeriodKeyId = 999, Period = "order", TotalProducedAmount = 7.0 },
                    new { ProdPlace_Id = 1, PeriodKeyId = 100, Period = "max(day;order)", TotalProducedAmount = 20.0 } },
                OrderEndTimeEstimatedAtStart = new object[] { new { ProdPlace_Id = 1, PeriodKeyId = 100, CalculatedEndTime = "2024-05-01T10:00:00", TimeZone = "UTC" } },
                OrderEndTimeEstimatedNow = new object[] { new { ProdPlace_Id = 2, PeriodKeyId = 200, CalculatedEndTime = "2024-05-01T12:00:00", TimeZone = "UTC" } },
                Speed = new object[] { new { ProdPlace_Id = 2, PeriodKeyId = 200, SpeedInSeconds = 3.5 } },
                Pace = new object[] { new { ProdPlace_Id = 1, Pace = 60.0 }, new { ProdPlace_Id = 2, Pace = 30.0 } },
                OEE = new object[] {
                    new { ProdPlace_Id = 1, PeriodKeyId = 100, Period = "max(last(7 day);order)", OEE_capped = 0.8 },
                    new { ProdPlace_Id = 1, PeriodKeyId = 1, Period = "week", OEE_capped = 0.7 },
                    new { ProdPlace_Id = 2, PeriodKeyId = 1, Period = "week", OEE_capped = 0.6 },
                    new { ProdPlace_Id = 1, PeriodKeyId = 1, Period = "shift", OEE_capped = 0.4, OEEGoal = 0.75 },
                    new { ProdPlace_Id = 2, PeriodKeyId = 1, Period = "shift", OEE_capped = 0.5 } },
                TimeOverhead = new object[] { new { ProdPlace_Id = 2, PeriodKeyId = 200, TimeOverhead = 120.0 } },
                Productivity = new object[] { new { ProdPlace_Id = 1, OrderId = 100, Productivity = 1.5 } },
                ChangeOverTime = new object[] { new { ProdPlace_Id = 1, PeriodKeyId = 100, ChangeOverTime = 1800 } },
            };
            var (service, log) = Start(data);
            using (service)
            {
                var client = new InfoBarClient(service.Url);
                var first = client.GetData(new List<int> { 10, 11, 99 }, 60, 7, "en");
                // Station 11 is inactive and station 99 is unknown, so only places 1 and 2 of
                // station 10 appear.
                Assert.Equal(new long?[] { 100, 200 }, first.Select(e => e.OrderId));
                // Order 100, started nine days before now, is flagged NotCalcOrderTime. Order 200
                // has no start time and is not flagged.
                Assert.Equal(new[] { true, false }, first.Select(e => e.NotCalcOrderTime));
                // Place 1 takes its colour from the status record. Place 2 has no status record
                // and takes the order's StatusColor.
                Assert.Equal(new[] { "green", "red" }, first.Select(e => e.DtoColor));
                // Waits until 20 distinct routes have been asked, then gives the answers time to
                // be merged.
                WaitFor(() => Asked(log).Length == 20);
                Thread.Sleep(500);
                var second = client.GetData(new List<int> { 10, 11 }, 60, 7, "en");
                var a = second.Single(e => e.ProdPlaceId == 1);
                var b = second.Single(e => e.ProdPlaceId == 2);
                // Place 1's amount row with key 100 matches its period key 100, giving 50 pcs. The
                // max(day;order) row gives 20 for today. OEE 0.8 comes from the seven-day row.
                // Shift OEE stays null because place 1 has no shift period, yet the shift goal
                // 0.75 is kept. The changeover of 1800 becomes 30.0.
                Assert.Equal(new object[] { true, 50.0, "pcs", 20.0, 60.0, 0.8, 0.7, null, 0.75, 1.5, 30.0 },
                    new object[] { a.IsSetOrderAmountData, a.ProducedAmount, a.UnitsAmount, a.ProducedAmountToday, a.Pace, a.OEE, a.OEEWeek, a.OEEShift, a.OEEShiftGoal, a.Productivity, a.ChangeoverTime });
                // Place 2's amount row has key 999, not its key 200, so no amount is set. Its week
                // OEE stays null because it has no week period, while shift 0.5 is taken. Pace 30
                // is given, yet IsSetPaceData stays false.
                Assert.Equal(new object[] { false, null, 3.5, false, null, 0.5, 120.0 },
                    new object[] { b.IsSetOrderAmountData, b.ProducedAmount, b.Speed, b.IsSetPaceData, b.OEEWeek, b.OEEShift, b.TimeOverhead });
                // The ideal end time keeps the zone of its record and prints the offset.
                Assert.Equal("2024-05-01T10:00:00 UTC (+00)", a.IdealEndTime.ToString());
                Assert.Equal(12, b.CalculatedEndTime?.Hour);
            }
        }

        /// <summary>
        /// Counts GET lines whose path starts with the given route, so repeated requests are
        /// counted each time.
        /// </summary>
        static int Count(StringWriter log, string route) => Regex.Matches(log.ToString(), "^GET " + Regex.Escape(route), RegexOptions.Multiline).Count;

        /// <summary>
        /// Removing a route makes later requests to it fail.
        /// </summary>
        static void Drop(TestService service, string route)
        {
            lock (service.Server.SyncRoot) service.Server.Data.Remove(route);
        }

        [Fact]
        public void E1_RefreshRulesAndFailedAnswers()
        {
            var (service, log) = Start(new
            {
                OperatorStationInfo = Stations(),
                PeriodDates = new[] { new { ProdPlace_Id = 1, PeriodKeyId = 100 } },
                OrderInfoDetailed = new[] { Order(100, 1, "O100"), Order(400, 4, "O400") },
                ProdPlaceStatus = new[] { new { ProdPlace_Id = 1, Status = 1 } },
                Amount = new[] { new { ProdPlace_Id = 1, PeriodKeyId = 100, TotalProducedAmount = 5.0 } },
            });
            using (service)
            {
                var client = new InfoBarClient(service.Url);
                // A station without an active order: nothing more is asked.
                Assert.Empty(client.GetData(new List<int> { 11 }, 60, 7, "en"));
                Assert.Equal(new[] { "/OperatorStationInfo" }, Asked(log));
                Assert.Single(client.GetData(new List<int> { 10 }, 60, 7, "en"));
                // The background fetch asks Amount twice.
                WaitFor(() => Count(log, "/Amount?") == 2);
                Thread.Sleep(500);
                // Within the refresh interval the cached figures are merged without asking again (services without a route are asked again).
                Assert.Equal(5.0, client.GetData(new List<int> { 10 }, 60, 7, "en").Single().ProducedAmount);
                Assert.Equal(2, Count(log, "/Amount?"));
                // Another set of places starts the background fetches anew.
                Assert.Equal(new long?[] { 100, 400 }, client.GetData(new List<int> { 10, 12 }, 60, 7, "en").Select(e => e.OrderId));
                // Stations 10 and 12 cover places 1, 2 and 4, so Amount is now asked for the
                // encoded list "1%2C2%2C4".
                WaitFor(() => Count(log, "/Amount?ProdPlace_Id=1%2C2%2C4") == 2);
                Assert.Equal(2, Count(log, "/Amount?ProdPlace_Id=1%2C2%2C4"));
                // Both the order and the status answer are needed; a failed station lookup gives nothing either.
                Drop(service, "ProdPlaceStatus");
                // A refresh interval of 0 is passed. Without the status answer, the orders alone
                // give no entries.
                Assert.Empty(client.GetData(new List<int> { 10 }, 0, 7, "en"));
                Drop(service, "OperatorStationInfo");
                Assert.Empty(client.GetData(new List<int> { 10 }, 0, 7, "en"));
            }
        }

        [Fact]
        public void E2_CachedAnswersAndFailedServiceAskedAgain()
        {
            var (service, log) = Start(PageData());
            Drop(service, "OEE");
            using (service)
            {
                var client = Page(service);
                var config = new[] { F.Team_Name, F.ExprOEEWithinWeek };
                // The first call fills the store. The second shows which routes are asked again.
                client.GetDataForPP(1, config, 60, 7);
                var page = client.GetDataForPP(1, config, 60, 7);
                Assert.Equal("Blue", page.TeamName);
                Assert.Null(page.OEEWeek);
                // TeamInfo was answered once and is served from the store on the second call. The
                // failing OEE route is asked on both calls, six times in all, and OEEWeek stays
                // null.
                Assert.Equal(1, Count(log, "/TeamInfo"));
                Assert.Equal(6, Count(log, "/OEE"));
            }
        }

        /// <summary>
        /// Place 1 is in downtime with a Break and has two orders. Place 2 runs two parallel orders
        /// of type 2. Place 3 has calendar status 0 and one order of type 1.
        /// </summary>
        static object PageData() => new
        {
            OperatorStationInfo = Stations(),
            ProdPlaceStatus = new object[] { new { ProdPlace_Id = 1, CalendarStatus = 1, Status = 0, DTOBeginTime = "2024-05-01T08:00:00", TimeZone = "UTC", DTTypeNameLocalized = "Break" },
                new { ProdPlace_Id = 2, CalendarStatus = 1, Status = 1 }, new { ProdPlace_Id = 3, CalendarStatus = 0, Status = 1 } },
            OrderInfoDetailed = new[] { Order(100, 1, "O100", 2, 1000), Order(101, 1, "O101", 0, 500), Order(200, 2, "O200", type: 2), Order(201, 2, "O201", type: 2),
                Order(300, 3, "O300", type: 1) },
            TeamInfo = new object[] { new { ProdPlace_Id = 1, TeamName = "Blue" }, new { ProdPlace_Id = 2, TeamName = "Red" } },
            PaceWithGoal = new object[] { new { ProdPlace_Id = 1, Period = "LastHour", Pace = 40.0, PaceGoal = 50.0, Units = "pcs" } },
            OEE = new object[] { new { ProdPlace_Id = 1, Period = "WeekByMoscowTime", OEE_capped = 0.7, OEEGoal = 0.8 } },
            SpeedWithGoal = new object[] { new { ProdPlace_Id = 1, Period = "Today", CycleTime = 3.0, CycleTimeGoal = 2.5 } },
            Productivity = new object[] { new { ProdPlace_Id = 1, TotalProductivity = 0.5 } },
            ChangeOverTime = new object[] { new { ProdPlace_Id = 1, ChangeOverTime = 900 } },
            OrdersCsHistory = new[] { History(10, "Europe/Berlin", "red", "big"), History(11, null) },
            Amount = new object[] {
                new { ProdPlace_Id = 1, Period = "ActiveMachineOrders", PeriodKeyId = 100, ApprovedAmount = 600.0 },
                new { ProdPlace_Id = 1, Period = "ActiveMachineOrders", PeriodKeyId = 101, ApprovedAmount = 100.0 },
                new { ProdPlace_Id = 1, Period = "CurrentOrder", PeriodKeyId = 101, ApprovedAmount = 300.0, TotalProducedAmount = 320.0 },
                new { ProdPlace_Id = 1, Period = "Today", PeriodKeyId = 0, ApprovedAmount = 0.0, TotalProducedAmount = 90.0 } },
            OrderStatistics = new object[] {
                new { ProdPlace_Id = 1, Period = "Today", Order_Id = 100, TotalProducedAmount = 40.0, AmountPerUnit = 4.0 },
                new { ProdPlace_Id = 1, Period = "Today", Order_Id = 101, TotalProducedAmount = 50.0, AmountPerUnit = 0.0 } },
        };

        [Fact]
        public void E2_MachinePageAsksOnlyConfiguredServices()
        {
            var (service, log) = Start(PageData());
            using (service)
            {
                var client = Page(service);
                // With no configured fields, only the station lookup is made, and the page comes
                // back with ProdPlaceId 0.
                var empty = client.GetDataForPP(2, new F[0], 60, 7);
                Assert.Equal(new[] { "/OperatorStationInfo" }, Asked(log));
                Assert.Equal(0, empty.ProdPlaceId);
                var config = new[] { F.MacName, F.Team_Name, F.ExprOEEWithinWeek, F.ChangeOverTimeSec, F.ExprCycleTimeToday, F.ExprSpeedLast1Hour, F.Notes, F.ExprPaceLast5Min };
                // Each configured field adds only its own service. ExprSpeedLast1Hour, for
                // example, leads to PaceWithGoal?Period=LastHour.
                var page = client.GetDataForPP(1, config, 60, 7);
                Assert.Equal(new[] { "/ChangeOverTime?Period=CurrentOrder", "/OEE?Period=WeekByMoscowTime", "/OperatorStationInfo", "/OrderInfoDetailed", "/OrdersCsHistory",
                    "/PaceWithGoal?Period=LastHour", "/ProdPlaceStatus", "/Productivity", "/SpeedWithGoal?Period=Today", "/TeamInfo" }, Asked(log));
                // Two orders on place 1 give "O100, ..." and "A100, ...". The Break downtime gives
                // the Downtime state. The productivity of 0.5 is expected as 1800, which is 0.5 ×
                // 3600.
                Assert.Equal(new object[] { 1, ProdplaceState.Downtime, "Break", "Blue", "M1", "O100, ...", "A100, ...", true, 0.7, 0.8, 900.0, 3.0, 2.5, 40.0, 50.0, "pcs", 1800.0 },
                    new object[] { page.ProdPlaceId, page.State, page.DTTypeName, page.TeamName, page.ProdPlaceName, page.OrderNo, page.ArticleNo, page.HasMultipleOrders,
                        page.OEEWeek, page.OEEGoal, page.ChangeOver, page.CycleTimeToday, page.CycleTimeTodayGoal, page.PaceLast1Hour, page.PaceLast1HourGoal, page.Units, page.Productivity });
                Assert.Equal(new[] { "red", "big" }, page.CsFields.Values.Select(v => v.Value));
                Assert.Equal(10, page.CsFields.OperatorStation_Id);
                // OEEOrder and ProducedAmount were not configured, so they stay null.
                Assert.Null(page.OEEOrder);
                Assert.Null(page.ProducedAmount);
            }
        }

        [Fact]
        public void E2_MapperRulesOfOrdersAndAmounts()
        {
            var (service, _) = Start(PageData());
            using (service)
            {
                var client = Page(service);
                // More worked figures: approved 300 and produced 320 come from order 101's
                // CurrentOrder row. LeftOnOrder 1200 = 1500 − 300 and LeftOnOrderPieces 600 = 1000
                // − 400. The statistic of order 101 gives 50 for today. The machine's Today row
                // gives 90. Pieces today are 40 / 4 + 50 / (0 taken as 1) = 60.
                var page = client.GetDataForPP(1, new[] { F.ArticleNumber, F.ArticleName, F.QueueCount, F.StartTime }, 60, 7);
                // 600 / 2 of order 100 and 100 / (0 taken as 1) of order 101; 1000 / 2 + 500 / 1 pieces estimated
                Assert.Equal(new double?[] { 400, 1500, 1000, 600, 1200, 300, 320, 50, 90, 60, 4 },
                    new[] { page.ApprovedAmountPieces, page.EstimatedAmount, page.EstimatedAmountPieces, page.LeftOnOrderPieces, page.LeftOnOrder,
                        page.ApprovedAmount, page.ProducedAmount, page.ProducedAmountToday, page.ProducedMachineAmountToday, page.ProducedTodayMachinePieces,
                        page.MachineCycleTimeGoal });
                // PlannedChangeOver comes from the orders' RiggTime of 600.
                Assert.Equal(600, page.PlannedChangeOver);
                var parallel = client.GetDataForPP(2, new[] { F.ArticleNumber, F.MacName }, 60, 7);
                // Place 2 runs two parallel orders, so the cycle time goal 4.0 becomes 2.0.
                Assert.Equal(new object[] { "O200, ...", ProdplaceState.Running, 2.0, 600 },
                    new object[] { parallel.OrderNo, parallel.State, parallel.MachineCycleTimeGoal, parallel.PlannedChangeOver });
                var single = client.GetDataForPP(3, new[] { F.ArticleNumber, F.MacName }, 60, 7);
                // Place 3 has one order, so its number has no ellipsis. Calendar status 0 gives
                // Stopped, and PlannedChangeOver is 0 despite RiggTime 600.
                Assert.Equal(new object[] { "O300", "A300", false, ProdplaceState.Stopped, 0 },
                    new object[] { single.OrderNo, single.ArticleNo, single.HasMultipleOrders, single.State, single.PlannedChangeOver });
            }
        }

        /// <summary>
        /// Station 10 uses CS flags at positions 1, 2 and 4. Station 11 uses only the first.
        /// </summary>
        static object CsData() => new
        {
            OperatorStationInfo = Stations(),
            OrdersCsUsage = new[] { new { OperatorStation_Id = 10, UsedCS = new[] { false, true, true, false, true } }, new { OperatorStation_Id = 11, UsedCS = new[] { true } } },
            OrdersCsHistory = new[] { History(10, "Europe/Berlin", "red", "big"), History(11, "UTC", "x") },
        };

        [Fact]
        public void E3_UsedCsFieldsOfStation()
        {
            using (var service = new TestService(CsData()))
            {
                var client = new ExtendedOrderAttributesClient(service.Url);
                // With 2 passed, only CS1+1 and CS1+2 come back. With 5, place 1 (station 10) also
                // gets CS1+4.
                Assert.Equal(new[] { F.CS1 + 1, F.CS1 + 2 }, client.GetUsedCsFields(10, 2).ToArray());
                // Place 3 resolves to station 11, which uses only CS1.
                Assert.Equal(new[] { F.CS1 }, client.GetUsedCsValuesByProdplace(3, 5).ToArray());
                Assert.Equal(new[] { F.CS1 + 1, F.CS1 + 2, F.CS1 + 4 }, client.GetUsedCsValuesByProdplace(1, 5).ToArray());
                Assert.Empty(client.GetUsedCsFields(99, 5));
            }
        }

        [Fact]
        public void E4_UsedCsValuesInStationZone()
        {
            using (var service = new TestService(CsData()))
            {
                var client = new ExtendedOrderAttributesClient(service.Url);
                // The zone comes from the station's history record.
                var values = client.GetUsedCsValues(10, out var zone);
                Assert.Equal("Europe/Berlin", zone);
                Assert.Equal(new[] { "red", "big" }, values.Select(v => v.Value));
                // The stored time is read in the station's zone, so it prints with the +02 offset.
                Assert.Equal("2024-05-01T10:00:00 Europe/Berlin (+02)", values[0].Updated.ToString());
                Assert.Equal(new long?[] { 100, 100 }, values.Select(v => v.Order_Id));
                Assert.Single(client.GetUsedCsValues(11, out zone));
                // An unknown station gives an empty list and sets the zone to null.
                Assert.Empty(client.GetUsedCsValues(99, out zone));
                Assert.Null(zone);
            }
        }

        [Fact]
        public void E3_E4_AmbiguousOrFailedAnswersGiveEmpty()
        {
            using (var service = new TestService(new
            {
                OperatorStationInfo = new[] { Station(10, true, 5), Station(11, true, 5) },
                OrdersCsUsage = new[] { new { OperatorStation_Id = 10, UsedCS = new[] { true } }, new { OperatorStation_Id = 10, UsedCS = new[] { true } } },
            }))
            {
                var client = new ExtendedOrderAttributesClient(service.Url);
                // Two usage records for one station give no fields.
                Assert.Empty(client.GetUsedCsFields(10, 3));
                // A place held by two stations resolves to no station.
                Assert.Empty(client.GetUsedCsValuesByProdplace(5, 3));
                // There is no history route, so the call gives an empty list and a null zone.
                Assert.Empty(client.GetUsedCsValues(10, out var zone));
                Assert.Null(zone);
            }
        }

        [Fact]
        public void E5_OrderCsHistoryClientOfPlaceStation()
        {
            using (var service = new TestService(CsData()))
            {
                var client = new ExtendedOrderAttributesClient(service.Url);
                // GetOrderCsValues returns a function; calling it and then Get() gives the history
                // answer. Place 2 resolves to station 10.
                Assert.Equal(10, client.GetOrderCsValues(2)(30).Get().Data.Single().OperatorStation_Id);
                // Place 3 resolves to station 11, whose history is in UTC. An unknown place gives
                // empty Data.
                Assert.Equal("UTC", client.GetOrderCsValues(3)(0).Get().Data.Single().TimeZoneId);
                Assert.Empty(client.GetOrderCsValues(99)(0).Get().Data);
            }
        }
    }
}
