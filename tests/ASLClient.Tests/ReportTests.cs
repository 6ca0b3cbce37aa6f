/*
 * Exercises ReportClient over an AslDataProvider against a TestService, whose JSON records are
 * keyed by record name. It checks both the query arguments the report sends and how it filters,
 * maps, orders and groups the answers. Each test builds records and wraps them with a fixed
 * two-site factory in Service. Report then reads the factory tree, stores the machine ids and
 * calls SetSelectionFilters; the filters are built from the stored ids, so this order is required.
 * Getters are read through Load from DataProviderTests, and Query records the GetOee request in a
 * RequestLog.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ASL.Client;
using ASLClient.Entities;
using BRATAFEN.BL.Common.Classes;
using BRATAFEN.BL.Common.Classes.Report;
using Newtonsoft.Json.Linq;
using Translation;
using Xunit;
using static ASLClient.Tests.DataProviderTests;

namespace ASLClient.Tests
{
    public class ReportTests
    {
        /// <summary>
        /// To is At(5, 15, 0), the midnight that starts the 15th, and is also the current time
        /// passed to SetSelectionFilters. From lies two days earlier, so the selection covers two
        /// report days.
        /// </summary>
        static readonly DateTime From = At(5, 13, 0), To = At(5, 15, 0);

        // The ranges SetSelectionFilters builds for Wednesday 2024-05-15 with weeks from Monday 06:00.
        static readonly string Selected = ASLPeriodFactory.Range(From, To),
            Months12 = ASLPeriodFactory.Range(new DateTime(2023, 5, 1), At(4, 30, 23).AddSeconds(3599)),
            Weeks4 = ASLPeriodFactory.Range(At(4, 15), At(5, 13).AddSeconds(-1)),
            Weeks3 = ASLPeriodFactory.Range(At(4, 15), At(5, 6).AddSeconds(-1)),
            PrevWeek = ASLPeriodFactory.Range(At(5, 6), At(5, 13).AddSeconds(-1)),
            Months6 = ASLPeriodFactory.Range(new DateTime(2023, 11, 15), To);

        /// <summary>
        /// Lists the ranges in the order ByRange uses: range index i gives places 1 and 2 the
        /// values i + 0.25 and i + 0.5. Weeks3 is not listed because only the detailed history in
        /// F6 uses it.
        /// </summary>
        static readonly string[] Ranges = { Selected, Months12, Weeks4, PrevWeek, Months6 };

        /// <summary>
        /// The hour defaults to 6, the day start in the TimeConfig of Selection, so At(m, d) is the
        /// start of a report day.
        /// </summary>
        static DateTime At(int month, int day, int hour = 6) => new DateTime(2024, month, day, hour, 0, 0);

        /// <summary>Records of places 1 and 2 for each of Ranges, valued range index + 0.25 * place.</summary>
        static object[] ByRange(Func<int, string, double, object> make) =>
            Ranges.SelectMany((period, i) => new[] { 1, 2 }.Select(pp => make(pp, period, i + pp * 0.25))).ToArray();

        /// <summary>
        /// The two values ByRange gives range index range; for index 2 they are 2.25 and 2.5.
        /// </summary>
        static double[] Expected(int range) => new[] { range + 0.25, range + 0.5 };

        /// <summary>
        /// One SelectionItem per id; Items() with no ids gives an empty list, which
        /// SelectionRulesNarrowTheFilter uses to leave a dimension out.
        /// </summary>
        static List<SelectionItem> Items(params int[] ids) => ids.Select(id => new SelectionItem { Id = id }).ToList();

        /// <summary>
        /// A day selection over From..To with every dimension enabled and one pick each for
        /// downtime type 4, group 2, team 5, order 7, task 3 and article A1. MachineSelection stays
        /// empty, so the ids stored by InitialSetMachineIds are the ones sent. Days and weeks start
        /// at 06:00, with weeks starting on Monday, which fixes the ranges above.
        /// </summary>
        static ReportSelection Selection() => new ReportSelection
        {
            TimeSelection = new TimeSelection
            {
                SelectedTime = new DateRange { FromDate = From, ToDate = To },
                Period = SelectionTimePeriods.Day,
                PeriodicSelection = PeriodicSelectionType.Day
            },
            TimeConfig = new TimeConfig { FirstDayOfWeek = DayOfWeek.Monday, StartTimeOfDay = TimeSpan.FromHours(6), StartTimeOfWeek = TimeSpan.FromHours(6) },
            Specification = new ReportSpecification
            {
                HasTimePeriodDivision = true, HasSites = true, HasDepartments = true, HasOperatorStations = true, HasProdPlaces = true,
                HasTeams = true, HasOrders = true, HasArticles = true, HasTasks = true, HasDowntimeTypes = true, HasDowtimeTypeGroups = true
            },
            Machines = new MachineSelection(),
            DowntimeKinds = new DowntimeKindSelection { Types = Items(4), Groups = Items(2) },
            Teams = Items(5),
            Orders = Items(7),
            Tasks = Items(3),
            Articles = new List<ArticleSelectionItem> { new ArticleSelectionItem { ArticleNo = "A1" } }
        };

        /// <summary>
        /// One site as JSON: site i holds department 10i, which holds station 100i, which holds
        /// place i named PPi. Places 1 and 2 therefore share their ids with sites 1 and 2.
        /// </summary>
        static object Site(int i) => new
        {
            Id = i, Name = "S" + i,
            Children = new[] { new { Id = i * 10, Children = new[] { new { Id = i * 100, Children = new[] { new { Id = i, Name = "PP" + i } } } } } }
        };

        /// <summary>The server with the given records and a factory of two sites: site i > department 10i > station 100i > place i.</summary>
        static TestService Service(object records)
        {
            // Each property of records becomes a record name the service answers; every service
            // also gets the factory, so Report can always read the tree.
            var data = JObject.FromObject(records);
            data["FactoryStructure"] = JArray.FromObject(new[] { Site(1), Site(2) });
            return new TestService(data);
        }

        /// <summary>A report over the factory tree read from the service, set up as its comments ask.</summary>
        static ReportClient Report(TestService service, ReportSelection selection = null, List<int> prodPlaces = null)
        {
            // The provider covers the same From..To range as the selection.
            var provider = new AslDataProvider(AxLog.Logger("Report", false), new DateRange { FromDate = From, ToDate = To },
                new GlobalizationInfo { Language = "en-US" });
            // Names a period as its type, then its start as MM-dd, then "!" when the flag is true,
            // so a name such as "Month 05-01!" shows which arguments the report passed.
            var report = new ReportClient(service.Url, selection ?? Selection(), provider,
                (type, start, flag) => $"{type} {start:MM-dd}" + (flag ? "!" : ""));
            // The tree is read first because InitialSetMachineIds takes it. Every site,
            // departments 10 and 20, stations 100 and 200, and places 1 and 2 are stored, unless
            // prodPlaces replaces the places.
            var tree = Load(report, report.GetFactoryStructure);
            report.InitialSetMachineIds(tree, tree.Select(s => s.Id).ToList(), new List<int> { 10, 20 }, new List<int> { 100, 200 },
                prodPlaces ?? new List<int> { 1, 2 });
            // Must follow InitialSetMachineIds, because the filters are built from the stored ids;
            // with To as the current time it produces the ranges listed above.
            report.SetSelectionFilters(To);
            return report;
        }

        /// <summary>The query the report sends for its OEE.</summary>
        static string Query(TestService service, ReportClient report)
        {
            // The log is attached just before the call, so it holds only the OEE request;
            // unescaping lets commas and range brackets match plain strings.
            var log = new RequestLog();
            service.Server.Log = log;
            Load(report, () => report.GetOee());
            return Uri.UnescapeDataString(log.ToString());
        }

        [Fact]
        public void F2_SelectionFiltersAndRounding()
        {
            // Only the outgoing query is checked, so an empty OEE answer is enough.
            using (var service = Service(new { FactoryDivisionOee = new object[0] }))
            {
                var query = Query(service, Report(service));
                // Each expected argument ends with "&", so it cannot match a longer id list by
                // prefix; ids are joined with commas in the stored order.
                foreach (var arg in new[] { "Period=" + Selected + "&", "ProdPlace_Id=1,2&", "Department_Id=10,20&", "OperatorStation_Id=100,200&",
                    "Order_Id=7&", "Team_Id=5&", "DTType_Id=4&", "DTTypeGroup_Id=2&", "ArticleNo=A1&", "Site_Id=1,2&", "Task_Id=3&" })
                    Assert.Contains(arg, query);

                // From 10:15:30, Hour is expected to give 10:00:00 and Minute 10:15:00; Day is
                // expected to act like Minute and not cut back to the start of the day.
                var time = new DateTime(2024, 5, 15, 10, 15, 30);
                var report = Report(service);
                Assert.Equal(At(5, 15, 10), report.RoundDownDateUsingMinOrHourPeriod(time, PeriodicSelectionType.Hour));
                Assert.Equal(time.AddSeconds(-30), report.RoundDownDateUsingMinOrHourPeriod(time, PeriodicSelectionType.Minute));
                Assert.Equal(time.AddSeconds(-30), report.RoundDownDateUsingMinOrHourPeriod(time, PeriodicSelectionType.Day));
            }
        }

        [Fact]
        public void F3_FactorySettingsNamesAndMachinesInUse()
        {
            // Settings and names exist for 1 to 3, but only places 1 and 2 are in the tree; the
            // connections flag which divisions have orders.
            using (var service = Service(new
            {
                Settings = new[] { new { SubjectId = 1, Value = "a" }, new { SubjectId = 2, Value = "b" }, new { SubjectId = 3, Value = "c" } },
                Name = new[] { 1, 2, 3 }.Select(i => new { EntityType = 1, Id = i, Name = "PP" + i, ProdPlace_Id = i }),
                FactoryDivisionConnections = new[]
                {
                    new { FactoryDivisionId = 1, FactoryDivision = "ProdPlace", HasOrders = true },
                    new { FactoryDivisionId = 2, FactoryDivision = "ProdPlace", HasOrders = false },
                    new { FactoryDivisionId = 100, FactoryDivision = "OperatorStation", HasOrders = true }
                }
            }))
            {
                var report = Report(service);
                // Walks all four levels of the tree the report read; the place names come from the
                // factory JSON.
                Assert.Equal(new[] { "PP1", "PP2" }, report.GetFactoryStructure()
                    .SelectMany(s => s.Children).SelectMany(d => d.Children).SelectMany(o => o.Children).Select(p => p.Name));
                // Subject 99 has no record and subject 3 is not asked for, so only a and b come
                // back, in record order.
                Assert.Equal(new[] { "a", "b" }, Load(report, () => report.GetSettings(new List<int> { 1, 2, 99 })).Select(s => s.Value));
                // Place 3's name is left out because place 3 is not among the stored places.
                Assert.Equal(new[] { "PP1", "PP2" }, Load(report, report.GetSelectionNames).Select(n => n.Name));
                // Place 1 is the only ProdPlace row with HasOrders; station 100 is also flagged,
                // but it belongs to another division.
                Assert.Equal(new[] { 1 }, Load(report, () => report.GetFilteredMachines(FactoryDivision.ProdPlace)));
            }
        }

        /// <summary>
        /// An order statistics row for place pp at station 100 * pp, always for order 7.
        /// </summary>
        static object Order(int pp, double oee) => new { ProdPlace_Id = pp, OperatorStation_Id = pp * 100, Order_Id = 7, OEE = oee };

        [Fact]
        public void F4_OrderStatistics()
        {
            // Place 3 is outside the stored places, so each getter below is expected to return
            // only places 1 and 2.
            using (var service = Service(new { OrderStatistics = new[] { Order(1, 0.5), Order(2, 0.7), Order(3, 0.9) } }))
            {
                var report = Report(service);
                // The argument is carried into every row's TimeUnitCoeff.
                Assert.Equal(new[] { 60, 60 }, Load(report, () => report.GetBaseOrdersStatisticsList(60)).Select(o => o.TimeUnitCoeff));
                Assert.Equal(new[] { 0.5, 0.7 }, Load(report, () => report.GetOrdersStatisticsList(1)).Select(o => o.OEE));
                Assert.Equal(new[] { 0.5, 0.7 }, Load(report, () => report.GetOrdersStatisticsOee(1)).Select(o => o.OEE));
                // The rows keyed by place id; byOs below keys the same rows by station, 100 and
                // 200.
                var byPp = Load(report, () => report.GetOrdersStatisticsOeeByPp(1));
                Assert.Equal(new[] { 1, 2 }, byPp.Keys);
                Assert.Equal(0.7, byPp[2].Single().OEE);
                var byOs = Load(report, () => report.GetOrdersStatisticsOeeByOs(1));
                Assert.Equal(new[] { 100, 200 }, byOs.Keys);
                Assert.Equal(0.5, byOs[100].Single().OEE);
            }
        }

        /// <summary>
        /// An order history row for order 7 at place pp, covering start..end.
        /// </summary>
        static object History(int pp, DateTime start, DateTime end) => new { ProdPlace_Id = pp, Order_Id = 7, PeriodStartTime = start, PeriodEndTime = end };

        [Fact]
        public void F5_OrderHistoryAndOrders()
        {
            // The history rows are given out of date order; the second row is written out in full
            // to add a RiggTime of 60.
            using (var service = Service(new
            {
                OrderHistoryStatistics = new[] { History(2, At(5, 14), To), new { ProdPlace_Id = 1, Order_Id = 7, PeriodStartTime = At(5, 13), PeriodEndTime = At(5, 14), RiggTime = 60 } },
                OrderInfo = new[] { 1, 2, 3 }.Select(pp => new { Order_Id = 6 + pp, ProdPlace_Id = pp, OrderNumber = "O" + pp })
            }))
            {
                var report = Report(service);
                // Daily rows come back sorted by start. A PeriodEnd is one second before the next
                // day's start, except when a period ends at To, the end of the selection, which is
                // kept as is.
                var daily = Load(report, report.GetOrdersDailyData);
                Assert.Equal(new[] { "Day 05-13", "Day 05-14" }, daily.Select(d => d.PeriodName));
                Assert.Equal(new[] { At(5, 14).AddSeconds(-1), To }, daily.Select(d => d.PeriodEnd));
                // RiggTime becomes ChangeOverTime; a row without it gives 0.
                Assert.Equal(new[] { 60L, 0 }, daily.Select(d => d.Data.ChangeOverTime));
                Assert.Equal(new[] { 1, 2 }, Load(report, () => report.GetOrdersPeriodicData()).Select(d => d.ProdPlaceId));
                // OrderInfo holds orders 7, 8 and 9 for places 1 to 3; O3 belongs to place 3 and
                // is left out.
                Assert.Equal(new[] { "O1", "O2" }, Load(report, report.GetOrders).Select(o => o.OrderNumber));
            }
        }

        /// <summary>
        /// A detailed OEE history row for one place, tagged with the range string it answers.
        /// </summary>
        static object Detailed(int pp, string period, DateTime start, DateTime end, double oee) =>
            new { ProdPlace_Id = pp, Period = period, PeriodStart = start, PeriodEnd = end, OEE = oee };

        [Fact]
        public void F6_OeeOfTheSelectionAndItsRanges()
        {
            // FactoryDivisionOee gives places 1 and 2 the OEE values 0.25 and 0.5, and station 100
            // the value 25. OEE takes its values from ByRange, so each range getter can be told
            // apart by the values it returns.
            using (var service = Service(new
            {
                FactoryDivisionOee = new[] { 1, 2, 100 }.Select(id => new { FactoryDivisionId = id, FactoryDivision = id < 100 ? "Prodplace" : "OperatorStation", OEE = id / 4.0 }),
                OEE = ByRange((pp, period, value) => new { ProdPlace_Id = pp, Period = period, OEE = value }),
                OeeHistoryDetailed = new[]
                {
                    Detailed(1, Weeks3, At(4, 15), At(4, 22), 0.1), Detailed(2, Weeks3, At(4, 22), At(4, 29), 0.2),
                    Detailed(1, Months12, new DateTime(2023, 6, 1), new DateTime(2023, 7, 1), 0.4), Detailed(2, Months12, new DateTime(2023, 5, 1), new DateTime(2023, 6, 1), 0.9),
                    Detailed(1, Months12, new DateTime(2023, 5, 1), new DateTime(2023, 6, 1), 0.3),
                    Detailed(1, Selected, At(5, 13), At(5, 14), 0.5), Detailed(2, Selected, At(5, 14), To, 0.6)
                }
            }))
            {
                var report = Report(service);
                // Only the place rows come back, 1 / 4.0 and 2 / 4.0; the station row with 25 is
                // left out.
                Assert.Equal(new double?[] { 0.25, 0.5 }, Load(report, () => report.GetOee()).Select(o => o.OEE));
                // Each range getter must pick the rows whose Period equals its range: index 1 is
                // Months12, 2 is Weeks4, 3 is PrevWeek and 4 is Months6.
                Assert.Equal(Expected(1), Load(report, report.GetOEELast12Months).Select(o => o.OEE.Value));
                Assert.Equal(Expected(2), Load(report, report.GetOEELast4Weeks4WeeksAgo).Select(o => o.OEE.Value));
                Assert.Equal(Expected(3), Load(report, report.GetOEEPrevWeek).Select(o => o.OEE.Value));
                Assert.Equal(Expected(4), Load(report, report.GetOEELast6Months).Select(o => o.OEE.Value));

                // Reads the Weeks3 rows, one per week, each named by its week start.
                var weeks = Load(report, report.GetOeePeriodic3Weeks4WeeksAgoDataByWeek);
                Assert.Equal(new[] { "Week 04-15", "Week 04-22" }, weeks.Select(w => w.PeriodName));
                Assert.Equal(new double?[] { 0.1, 0.2 }, weeks.Select(w => w.Data.OEE));
                // With argument 1, only place 1's Months12 rows are read, and place 2's 0.9 is
                // left out. They are given June first but come back sorted by start. The "!" shows
                // the name function got a true flag, and each month ends one second before the
                // next month starts.
                var months = Load(report, () => report.GetOeePeriodic12MonthsDataByMonth(1));
                Assert.Equal(new[] { "Month 05-01!", "Month 06-01!" }, months.Select(m => m.PeriodName));
                Assert.Equal(new[] { new DateTime(2023, 6, 1).AddSeconds(-1), new DateTime(2023, 7, 1).AddSeconds(-1) }, months.Select(m => m.PeriodEnd));
                // Reads the rows tagged Selected; the last period ends at To itself, not one
                // second earlier.
                var days = Load(report, report.GetOeePeriodicData);
                Assert.Equal(new double?[] { 0.5, 0.6 }, days.Select(d => d.Data.OEE));
                Assert.Equal(To, days[1].PeriodEnd);
                // Keys are period starts; each value pairs the period name with that period's
                // data.
                var grouped = Load(report, () => report.GetOeeGroupedByPeriods(PeriodicSelectionType.Day));
                Assert.Equal(new[] { At(5, 13), At(5, 14) }, grouped.Select(g => g.Key));
                Assert.Equal("Day 05-14", grouped[At(5, 14)].Single().Item1);
                Assert.Equal(0.6, grouped[At(5, 14)].Single().Item2.OEE);
            }
        }

        [Fact]
        public void F7_ProductionAndMeanTimes()
        {
            // Production time is the ByRange value * 3600 seconds, so TotalHours gives the value
            // back. MTBF is id * 60, so it is expected back as 1 and 2 minutes.
            using (var service = Service(new
            {
                FactoryDivisionProductionTime = ByRange((pp, period, value) => new { FactoryDivisionId = pp, FactoryDivision = "Prodplace", Period = period, RealProductionTime = value * 3600 }),
                ProductionTimeHistory = new[]
                {
                    new { ProdPlace_Id = 2, PeriodStart = At(5, 14), PeriodEnd = To, ProductionTime = 1800 },
                    new { ProdPlace_Id = 1, PeriodStart = At(5, 13), PeriodEnd = At(5, 14), ProductionTime = 3600 }
                },
                FactoryDivisionMeanTime = new[] { 1, 2 }.Select(id => new { FactoryDivisionId = id, FactoryDivision = "Prodplace", MTBF = id * 60 })
            }))
            {
                var report = Report(service);
                // Index 0 is the Selected range; the next three getters read Months12, Weeks4 and
                // PrevWeek.
                Assert.Equal(Expected(0), Load(report, () => report.GetRealProductionTime()).Select(t => t.RealProdTime.TotalHours));
                Assert.Equal(Expected(1), Load(report, () => report.GetRealProductionTimeLast12Months()).Select(t => t.RealProdTime.TotalHours));
                Assert.Equal(Expected(2), Load(report, () => report.GetRealProductionTimeLast4Weeks4WeeksAgo()).Select(t => t.RealProdTime.TotalHours));
                Assert.Equal(Expected(3), Load(report, () => report.GetRealProductionTimePrevWeek()).Select(t => t.RealProdTime.TotalHours));
                var periodic = Load(report, report.GetProductionTimePeriodicData);
                // The history rows are given with place 2 first but come back in start order,
                // place 1 first.
                Assert.Equal(new[] { 1, 2 }, periodic.Select(p => p.ProdPlaceId));
                Assert.Equal(new[] { 3600.0, 1800.0 }, periodic.Select(p => p.Data.RealProdTime.TotalSeconds));
                Assert.Equal(new[] { 1.0, 2.0 }, Load(report, () => report.GetMeanTimes()).Select(m => m.MTBF.TotalMinutes));
            }
        }

        [Fact]
        public void F8_Scrap()
        {
            // Scrap rows carry stations, not places: station 100 sits under place 1 in the tree
            // and station 200 under place 2.
            using (var service = Service(new
            {
                ScrapStatistics = new[] { new { OperatorStation_Id = 100, Name = "Burr", ScrappedAmount = 5 }, new { OperatorStation_Id = 200, Name = "Crack", ScrappedAmount = 3 } },
                ScrapByArticles = new[] { new { OperatorStation_Id = 100, Article = "A1" }, new { OperatorStation_Id = 200, Article = "A2" } }
            }))
            {
                var report = Report(service);
                Assert.Equal(new[] { 5.0, 3.0 }, Load(report, report.GetScrapInfo).Select(s => s.ScrappedAmount));
                // Places are known, so the result is keyed by places 1 and 2.
                Assert.Equal(new[] { 1, 2 }, Load(report, report.GetScrapInfoByPpOrOs).Keys);
                // Each row's Article becomes its ProductNo.
                Assert.Equal(new[] { "A1", "A2" }, Load(report, report.GetScrapsByArticles).Select(s => s.ProductNo));

                // With no places known, the stations key the result and each narrows its own query.
                var byStations = Report(service, prodPlaces: new List<int>());
                // Keyed by stations 100 and 200; station 200's entry holds only its own row,
                // Crack.
                var byOs = Load(byStations, byStations.GetScrapInfoByPpOrOs);
                Assert.Equal(new[] { 100, 200 }, byOs.Keys);
                Assert.Equal("Crack", byOs[200].Single().Name);
            }
        }

        [Fact]
        public void F9_Speed()
        {
            // SpeedWithGoal includes place 3, which is outside the selection; the history rows are
            // given out of order.
            using (var service = Service(new
            {
                SpeedWithGoal = new[] { 1, 2, 3 }.Select(pp => new { ProdPlace_Id = pp, Speed = pp * 10 }),
                SpeedWithGoalHistory = new[]
                {
                    new { ProdPlace_Id = 2, PeriodStart = At(5, 14), PeriodEnd = To, SpeedInUnits = 20 },
                    new { ProdPlace_Id = 1, PeriodStart = At(5, 13), PeriodEnd = At(5, 14), SpeedInUnits = 10 }
                },
                FactoryDivisionSpeedWithGoal = new[] { 1, 2 }.Select(id => new { FactoryDivisionId = id, FactoryDivision = "Prodplace", Speed = id * 10 })
            }))
            {
                var report = Report(service);
                // A single grouped value is expected, and it is 10.
                Assert.Equal(10, Load(report, report.GetGroupedSpeed).SpeedInDefaultUnits);
                Assert.Equal(new[] { 10.0, 20.0 }, Load(report, report.GetSpeedPeriodicData).Select(s => s.Data.SpeedInDefaultUnits));
                // Place 3's row is left out.
                Assert.Equal(new[] { 1, 2 }, Load(report, () => report.GetSpeeds()).Select(s => s.ProdPlace_Id));
            }
        }

        [Fact]
        public void SelectionRulesNarrowTheFilter()
        {
            // Only the query is checked, so an empty OEE answer is enough.
            using (var service = Service(new { FactoryDivisionOee = new object[0] }))
            {
                // Explicit picks replace the stored ids; a dimension the specification leaves out or
                // whose list is empty is not sent.
                var picked = Selection();
                picked.Machines = new MachineSelection { Sites = Items(2), ProdPlaces = Items(2) };
                // Turning the Has flag off drops teams even though Teams still holds 5.
                picked.Specification.HasTeams = false;
                // An empty list drops orders even though HasOrders stays true.
                picked.Orders = Items();
                var query = Query(service, Report(service, picked));
                Assert.Contains("ProdPlace_Id=2&", query);
                Assert.Contains("Site_Id=2&", query);
                // No departments were picked, so the stored departments 10 and 20 are not sent
                // along with the explicit picks.
                Assert.DoesNotContain("Department_Id", query);
                Assert.DoesNotContain("Team_Id", query);
                Assert.DoesNotContain("Order_Id", query);

                // UseTopLevelMachine brings back the stored places 1 and 2 in place of the single
                // pick of place 2.
                picked.Specification.UseTopLevelMachine = true;
                Assert.Contains("ProdPlace_Id=1,2&", Query(service, Report(service, picked)));
            }
        }

        [Fact]
        public void WithoutPeriodDivisionPeriodicGettersAskNothing()
        {
            // A single week-long order history row for place 1.
            using (var service = Service(new { OrderHistoryStatistics = new[] { History(1, At(5, 13), At(5, 20)) } }))
            {
                var selection = Selection();
                // With period division off, the periodic getters below are expected to return
                // empty or null without sending a request.
                selection.Specification.HasTimePeriodDivision = false;
                var report = Report(service, selection);
                // Clears the request flag, so HasAslRequested reflects only the getters called
                // after this point.
                report.InitCheckForNewAslRequests();
                Assert.Empty(report.GetOrdersPeriodicData());
                Assert.Empty(report.GetOeePeriodicData());
                // This getter returns null rather than an empty result.
                Assert.Null(report.GetOeeGroupedByPeriods(PeriodicSelectionType.Week));
                Assert.Empty(report.GetProductionTimePeriodicData());
                Assert.Empty(report.GetSpeedPeriodicData());
                Assert.False(report.HasAslRequested());

                // An explicit period still asks for the order history.
                report.InitCheckForNewAslRequests();
                // Passing Week explicitly still asks for the history. PeriodEnd is one second
                // before the row's end, and the name uses the week start.
                var week = Load(report, () => report.GetOrdersPeriodicData(PeriodicSelectionType.Week)).Single();
                Assert.Equal((At(5, 20).AddSeconds(-1), "Week 05-13"), (week.PeriodEnd, week.PeriodName));
                Assert.True(report.HasAslRequested());
            }
        }
    }
}
