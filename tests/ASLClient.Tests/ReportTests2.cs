/*
 * Runs the report jobs F10 to F18 on a ReportClient whose factory tree is built in code, not read
 * from the service. Each test gives the service the records of one job and checks how rows are
 * limited to the stored places, picked by range string, converted and ordered. Report stores the
 * tree and ids before calling SetSelectionFilters(Today), which derives the range strings held in
 * the constants below; rows are matched to getters by those strings. F12 shares one provider
 * between two reports, and the last test calls the mappers' Aggregate methods directly.
 */
using System;
using System.Collections.Generic;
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
    /// <summary>Report jobs F10-F18: ReportClient over an AslDataProvider against the server stand-in.</summary>
    public class ReportTests2
    {
        /// <summary>
        /// The current time given to SetSelectionFilters. It is a Monday, and its 10:00 is past the
        /// 06:00 week start, so the current week began at 06:00 that morning.
        /// </summary>
        static readonly DateTime Today = new DateTime(2024, 6, 17, 10, 0, 0);
        /// <summary>
        /// May1 is midnight, before the 06:00 start of the first report day; May2 is the 06:00
        /// start of the second day.
        /// </summary>
        static readonly DateTime May1 = new DateTime(2024, 5, 1), May2 = new DateTime(2024, 5, 2, 6, 0, 0);
        /// <summary>
        /// The selection is the whole month up to its last second; Whole is its range string.
        /// </summary>
        static readonly DateRange Month = new DateRange { FromDate = May1, ToDate = new DateTime(2024, 5, 31, 23, 59, 59) };
        // The periods SetSelectionFilters(Today) builds: the selection, 12 months, 4 weeks 4 weeks ago, previous week, 6 months.
        const string Whole = "range(2024-05-01T00:00:00;2024-05-31T23:59:59)";
        /// <summary>
        /// Twelve months that keep Today's 10:00 time of day, ending one second before 10:00 on the
        /// first day of Today's month.
        /// </summary>
        const string Last12 = "range(2023-06-01T10:00:00;2024-06-01T09:59:59)";
        /// <summary>
        /// Four weeks ending one second before the current week began at Monday 06:00.
        /// </summary>
        const string Weeks4 = "range(2024-05-20T06:00:00;2024-06-17T05:59:59)";
        /// <summary>
        /// The single week before the current week.
        /// </summary>
        const string PrevWeek = "range(2024-06-10T06:00:00;2024-06-17T05:59:59)";
        /// <summary>
        /// Six months back from Today, with both ends at Today's 10:00 and no second taken off the
        /// end.
        /// </summary>
        const string Last6 = "range(2023-12-17T10:00:00;2024-06-17T10:00:00)";

        /// <summary>Two sites, each with one department, station and place (1 "Press A", 2 "Lathe B").</summary>
        static List<SiteNode> Tree() => new List<SiteNode> { Site(1, 11, 21, 1, "Press A"), Site(2, 12, 22, 2, "Lathe B") };

        /// <summary>
        /// One site chain with the given ids; places carry names, so getters can fill in place
        /// names from the tree.
        /// </summary>
        static SiteNode Site(int site, int department, int station, int place, string name) => new SiteNode
        {
            Id = site,
            Children = new List<DepartmentNode> { new DepartmentNode { Id = department, Children = new List<OperatorStationNode> {
                new OperatorStationNode { Id = station, Children = new List<ProdplaceNode> { new ProdplaceNode { Id = place, Name = name } } } } } }
        };

        /// <summary>
        /// A whole-month day selection with only places enabled; F12 reads the notes-only choice
        /// and F18 reads the JD signature.
        /// </summary>
        static ReportSelection Selection(bool notesOnly = false) => new ReportSelection
        {
            TimeSelection = new TimeSelection { SelectedTime = Month, Period = SelectionTimePeriods.Day, PeriodicSelection = PeriodicSelectionType.Day },
            TimeConfig = new TimeConfig { FirstDayOfWeek = DayOfWeek.Monday, StartTimeOfDay = TimeSpan.FromHours(6), StartTimeOfWeek = TimeSpan.FromHours(6) },
            Specification = new ReportSpecification { HasProdPlaces = true, HasTimePeriodDivision = true },
            Machines = new MachineSelection(),
            DtoWithNotesOnly = notesOnly,
            Signature = "JD"
        };

        /// <summary>
        /// A new provider for each call, unless a test passes one in to share it.
        /// </summary>
        static AslDataProvider Provider() =>
            new AslDataProvider(AxLog.Logger("ReportTests2", false), Month, new GlobalizationInfo { Language = "en-US" });

        static ReportClient Report(TestService service, ReportSelection selection = null, AslDataProvider provider = null)
        {
            // The name function ignores its third argument, so names are the type followed by
            // MM-dd.
            var report = new ReportClient(service.Url, selection ?? Selection(), provider ?? Provider(),
                (type, start, longName) => type + " " + start.ToString("MM-dd"));
            // Stores sites 1 and 2, departments 11 and 12, stations 21 and 22, and places 1 and 2,
            // all present in Tree.
            report.InitialSetMachineIds(Tree(), new List<int> { 1, 2 }, new List<int> { 11, 12 }, new List<int> { 21, 22 }, new List<int> { 1, 2 });
            // Must follow InitialSetMachineIds; it builds the Whole, Last12, Weeks4, PrevWeek and
            // Last6 ranges.
            report.SetSelectionFilters(Today);
            return report;
        }

        [Fact]
        public void F10_ChangeOverTimesByPeriod()
        {
            // A change-over row whose average is half its total and whose count is 2.
            object Co(int id, long seconds, string period, string division = "Prodplace") => new
            { FactoryDivisionId = id, ChangeOverTime = seconds, AverageChangeOverTime = seconds / 2f, Count = 2, Period = period, FactoryDivision = division };
            using (var service = new TestService(new { FactoryDivisionChangeOverTime = new[] {
                Co(1, 600, Whole), Co(2, 120, Whole), Co(21, 900, Whole, "OperatorStation"),
                Co(1, 3600, Last12), Co(2, 60, Weeks4), Co(1, 30, PrevWeek) } }))
            {
                var report = Report(service);
                // The first direct call is expected to return empty; the rows only come back
                // through Load.
                Assert.Empty(report.GetChangeOverTimes());
                var all = Load(report, () => report.GetChangeOverTimes());
                Assert.Equal(new[] { 1, 2 }, all.Select(c => c.MachineId));
                // 600 seconds gives 10 minutes, and the average of 300 seconds gives 5 minutes.
                Assert.Equal(TimeSpan.FromMinutes(10), all[0].ChangeOverSpan);
                Assert.Equal(TimeSpan.FromMinutes(5), all[0].AverageChangeOverTime);
                Assert.Equal(2, all[0].Count);
                // Asking for stations returns only the OperatorStation row, id 21.
                Assert.Equal(21, Load(report, () => report.GetChangeOverTimes(EntityType.OperatorStation)).Single().MachineId);
                Assert.Equal(3600, Load(report, () => report.GetChangeOverTimesLast12Months()).Single().ChangeOverInSeconds);
                Assert.Equal(60, Load(report, () => report.GetChangeOverTimesLast4Weeks4WeeksAgo()).Single().ChangeOverInSeconds);
                Assert.Equal(30, Load(report, () => report.GetChangeOverTimesPrevWeek()).Single().ChangeOverInSeconds);
            }
        }

        /// <summary>
        /// A downtime row for a place; a null type gets no name.
        /// </summary>
        static object Dt(int place, int? type, double seconds, string period) => new
        { FactoryDivisionId = place, ProdPlace_Id = place, DTTypeId = type, DTTypeName = type == null ? null : "T" + type, DowntimeTime = seconds, Period = period };

        static object History(int place, params object[] periods) => new { ProdPlace_Id = place, History = periods };

        /// <summary>
        /// A one-day period starting at start, holding one downtime type entry.
        /// </summary>
        static object Period(DateTime start, int? type, double seconds) =>
            new { StartTime = start, EndTime = start.AddDays(1), DtTypes = new[] { new { DTTypeId = type, DowntimeTime = seconds } } };

        [Fact]
        public void F11_DowntimeTypes()
        {
            using (var service = new TestService(new
            {
                FactoryDivisionDtTypesWithMostDtTimes = new[] { Dt(1, 5, 600, Whole), Dt(2, null, 120, Whole), Dt(2, 6, 0, Whole),
                    Dt(1, 5, 7200, Last12), Dt(2, 5, 60, Weeks4), Dt(1, 6, 30, PrevWeek) },
                DTTypesWithMostDTTimes = new[] { Dt(1, 5, 600, Whole), Dt(2, 6, 0, Whole), Dt(1, 7, 90, Last6) },
                DtTypesWithMostDtTimesHistory = new[] { History(1, Period(May2.AddDays(-1), 5, 60), Period(May2, 5, 120)), History(2, Period(May2.AddDays(-1), null, 30)) }
            }))
            {
                var report = Report(service);
                // Types without downtime are dropped; an uncoded type gets id -1 and the "c_Uncoded" name.
                var types = Load(report, () => report.GetDowntimeTypes());
                // The order follows the records: place 1's type 5, then place 2's uncoded row;
                // place 2's type 6 has zero seconds.
                Assert.Equal(new[] { 5, -1 }, types.Select(t => t.DTTypeId));
                Assert.Equal(new[] { "T5", "c_Uncoded" }, types.Select(t => t.DTTypeName));
                Assert.Equal(TimeSpan.FromMinutes(10), types[0].DowntimeTime);
                Assert.Equal(7200, Load(report, () => report.GetDowntimeTypesLast12Months()).Single().DowntimeTime.TotalSeconds);
                Assert.Equal(60, Load(report, () => report.GetDowntimeTypesLast4Weeks4WeeksAgo()).Single().DowntimeTime.TotalSeconds);
                Assert.Equal(30, Load(report, () => report.GetDowntimeTypesPrevWeek()).Single().DowntimeTime.TotalSeconds);
                // A DataFilter with Whole and place 2 returns only place 2's row; passing a list
                // back returns that same list without a request.
                var place2 = Load(report, () => report.GetCachedDowntimeTypes(null, new DataFilter(Whole, "2")));
                Assert.Equal(2, place2.Single().machineId);
                var mine = new List<DowntimeTypeStat> { new DowntimeTypeStat() };
                Assert.Same(mine, report.GetCachedDowntimeTypes(mine, null));

                // Null on the first direct call, then a dictionary by place once loaded. Here
                // place 2 keeps type 6 despite its zero seconds and has no uncoded row.
                Assert.Null(report.GetCompleteDowntimeTypesByPp());
                var byPp = Load(report, () => report.GetCompleteDowntimeTypesByPp());
                Assert.Equal(new[] { 1, 2 }, byPp.Keys.OrderBy(k => k));
                Assert.Equal(5, byPp[1].Single().DTTypeId);
                Assert.Equal(6, byPp[2].Single().DTTypeId);
                // GetDowntimeTypesByPp returns the very same dictionary instance.
                Assert.Same(byPp, report.GetDowntimeTypesByPp());
                Assert.Equal(7, Load(report, () => report.GetDttsLast6Months()).Single().DTTypeId);

                // History grouped by period start: the first period starts at May1 06:00 and the
                // second at May2. Within a period, rows are in place order.
                var grouped = Load(report, () => report.GetDTTypesGroupedByPeriods(PeriodicSelectionType.Day));
                Assert.Equal(new[] { May1.AddHours(6), May2 }, grouped.Select(g => g.Key));
                Assert.Equal(new[] { 1, 2 }, grouped[May1.AddHours(6)].Select(d => d.machineId));
                // Place 2's uncoded history entry also gets id -1.
                Assert.Equal(-1, grouped[May1.AddHours(6)].Last().DTTypeId);
                Assert.Same(grouped, report.GetDTTypesGroupedBySelectedPeriods());
                // One row per place and period: place 1's two days, then place 2's one day.
                var periodic = Load(report, () => report.GetDTTypesPeriodicData());
                Assert.Equal(new[] { "Day 05-01", "Day 05-02", "Day 05-01" }, periodic.Select(p => p.PeriodName));
                Assert.Equal(new[] { 1, 1, 2 }, periodic.Select(p => p.ProdPlaceId));
                Assert.Equal(120, periodic[1].Data.Single().DowntimeTime.TotalSeconds);
            }
        }

        [Fact]
        public void F12_DowntimeStatisticsWithAndWithoutNotesOnly()
        {
            // Occasion 3 has neither notes nor improvements.
            using (var service = new TestService(new
            {
                DowntimeStatistics = new object[] { new { DTOccasion_Id = 1, ProdPlace_Id = 1, Notes = "jam" },
                    new { DTOccasion_Id = 2, ProdPlace_Id = 2, Improvements = "oil" }, new { DTOccasion_Id = 3, ProdPlace_Id = 1 } }
            }))
            {
                var provider = Provider();
                var all = Report(service, provider: provider);
                Assert.Equal(new[] { 1, 2, 3 }, Load(all, () => all.GetDowntimeStatistics()).Select(d => d.DTOccasion_Id));
                Assert.Null(all.GetCompleteDowntimeStatisticsByPp());
                var byPp = Load(all, () => all.GetCompleteDowntimeStatisticsByPp());
                Assert.Equal(new[] { 1, 3 }, byPp[1].Select(d => d.DTOccasion_Id));
                Assert.Equal(new[] { 2 }, byPp[2].Select(d => d.DTOccasion_Id));

                // The same requests, answered from the provider's cache, with the notes-only choice.
                var notes = Report(service, Selection(notesOnly: true), provider);
                // Under notes-only, occasion 3 is dropped, because it has neither notes nor
                // improvements.
                Assert.Equal(new[] { 1, 2 }, notes.GetDowntimeStatistics().Select(d => d.DTOccasion_Id));
                var notesByPp = notes.GetCompleteDowntimeStatisticsByPp();
                Assert.Equal(new[] { 1 }, notesByPp[1].Select(d => d.DTOccasion_Id));
                Assert.Equal(new[] { 2 }, notesByPp[2].Select(d => d.DTOccasion_Id));
            }
        }

        [Fact]
        public void F13_DowntimeGroupsAndDowntimes()
        {
            using (var service = new TestService(new
            {
                DTTypeGroup = new object[] { new { DTTypeGroup_Id = 3, DTTypeGroupName = "Mech", Color = "#112233", LossType = 1 },
                    new { DTTypeGroup_Id = -1, DTTypeGroupName = "x", Color = "#AABBCC", LossType = 1 } },
                DowntimeOccasionDetailed = new object[]
                {
                    new { DTOccasion_Id = 10, ProdPlace_Id = 1, DTType_Id = 5, DTTypeName = "Jam", BeginTime = May2, EndTime = May2.AddHours(1), TimeZone = "Europe/Berlin" },
                    new { DTOccasion_Id = 11, ProdPlace_Id = 2, DTTypeName = "x", BeginTime = May2, TimeZone = "UTC" },
                    new { DTOccasion_Id = 12, ProdPlace_Id = 9, DTTypeName = "other place", BeginTime = May2, TimeZone = "UTC" }
                }
            }))
            {
                var report = Report(service);
                var groups = Load(report, () => report.GetDowntimeGroups());
                // Group 3's color is expected with its hex pairs in reverse order. Group -1 keeps
                // its color, is renamed c_Uncoded and gets loss type 2.
                Assert.Equal(new[] { "#332211", "#AABBCC" }, groups.Select(g => g.Color));
                Assert.Equal(new[] { "Mech", "c_Uncoded" }, groups.Select(g => g.DTTypeGroupName));
                Assert.Equal(2, groups[1].LossType_Id);
                // Occasion 12 is at place 9, outside the stored places, and is dropped; occasion
                // 11 has no type id and is expected as c_Uncoded.
                var dtos = Load(report, () => report.GetDtos(EntityType.Prodplace));
                Assert.Equal(new[] { 10, 11 }, dtos.Select(d => d.DtOccasion_Id));
                Assert.Equal(new[] { "Jam", "c_Uncoded" }, dtos.Select(d => d.DTTypeName));
                // Start times carry the row's zone, and May2 06:00 keeps hour 6 in Europe/Berlin.
                Assert.Equal("Europe/Berlin", dtos[0].FromDate.Zone.Id);
                Assert.Equal(6, dtos[0].FromDate.Hour);
                // Only occasion 10, the row with a type id and an end time, is expected to be
                // confirmed.
                Assert.Equal(new[] { true, false }, dtos.Select(d => d.IsConfirmedByAxs));
            }
        }

        [Fact]
        public void F14_AlarmsFromTheAlarmReportProcedure()
        {
            // Rows of the alarm procedure: place 9 is outside the selection, and the second row
            // leaves out the optional fields.
            var rows = new object[]
            {
                new { ppIds = "1", periodStart = May1, prodPlaceId = 1, prodPlaceName = "Press A", type = "Alarm", notes = "hot", improvements = "fan",
                    codedAs = "T5", @object = "Motor", comment = "c", severity = "High", geolocation = "H1", duration = 2.5, beginTime = May2, endTime = May2.AddMinutes(3) },
                new { ppIds = "2", periodStart = May1, prodPlaceId = 2, prodPlaceName = "Lathe B", beginTime = May2.AddHours(1) },
                new { ppIds = "9", periodStart = May1, prodPlaceId = 9, prodPlaceName = "not selected", beginTime = May2 }
            };
            // The service answers under the procedure's name rather than a record name.
            using (var service = new TestService(new Dictionary<string, object> { ["dbo.spAX_Cust_SELBETIX_CreateAlarmLogReport3"] = rows }))
            {
                var report = Report(service);
                var alarms = Load(report, () => report.GetAlarmsByPP());
                Assert.Equal(new[] { 1, 2 }, alarms.Select(a => a.ProdPlaceId));
                var first = alarms[0];
                Assert.Equal(new[] { "Press A", "Alarm", "hot", "fan", "T5", "Motor", "c", "High", "H1" },
                    new[] { first.ProdPlaceName, first.Type, first.Note, first.Improvement, first.CodedAs, first.Object, first.Comment, first.Severity, first.Geolocation });
                // duration is kept as minutes in a float.
                Assert.Equal(2.5f, first.DurationMin);
                Assert.Equal(May2, first.Start);
                Assert.Equal(May2.AddMinutes(3), first.Stop);
                // A missing text field comes back empty, a missing duration as 0 and a missing end
                // as default(DateTime).
                Assert.Equal("", alarms[1].Note);
                Assert.Equal(0f, alarms[1].DurationMin);
                Assert.Equal(default(DateTime), alarms[1].Stop);
            }
        }

        [Fact]
        public void F15_ArticleStatisticsAndProductChangeovers()
        {
            // A change-over type entry whose times are given in seconds.
            object Type(int id, double total, int count, double average, double shortest, double longest) =>
                new { Id = id, Type = "T" + id, Total = total, Count = count, Average = average, Shortest = shortest, Longest = longest };
            using (var service = new TestService(new
            {
                ArticleStatistics = new object[] { new { ProdPlace_Id = 1, Article_Id = 7, ArticleNumber = "A-7", OEE = 0.8 },
                    new { ProdPlace_Id = 2, Article_Id = 8, ArticleNumber = "A-8", OEE = 0.6 }, new { ProdPlace_Id = 9, Article_Id = 9, ArticleNumber = "A-9" } },
                ProductChangeover = new object[] { new { ProdPlace_Id = 1, Product = "A-7", Goal = 600.0, Types = new[] { Type(1, 1200, 2, 600, 300, 900), Type(2, 120, 1, 120, 120, 120) } },
                    new { ProdPlace_Id = 2, Product = "A-8" } }
            }))
            {
                var report = Report(service);
                var articles = Load(report, () => report.GetArticleStatisticsData());
                // Place 9's article is left out.
                Assert.Equal(new[] { "A-7", "A-8" }, articles.Select(a => a.ArticleNumber));
                Assert.Equal(new double?[] { 0.8, 0.6 }, articles.Select(a => (double?)a.OEE));
                var changeovers = Load(report, () => report.GetProductChangeoverData());
                var first = changeovers[0];
                // Totals across both types: count 2 + 1 = 3; total (1200 + 120) / 60 = 22 minutes;
                // longest 900 s = 15 minutes; shortest 120 s = 2 minutes. The average is the mean
                // of the type averages, (600 + 120) / 2 = 360 s = 6 minutes.
                Assert.Equal(new[] { 3.0, 22, 15, 2, 6 }, new[] { (double)first.Count, first.TotalMin, first.LongestMin, first.ShortestMin, first.AverageMin });
                // One change-over per type, each carrying the row's product.
                Assert.Equal(new[] { "A-7", "A-7" }, first.Changeovers.Select(c => c.ProductNumber));
                // The row's goal of 600 seconds becomes 10 minutes on each change-over, whose
                // MachineId is the row's place.
                Assert.Equal(TimeSpan.FromMinutes(10), first.Changeovers[1].Goal);
                Assert.Equal(1, first.Changeovers[1].MachineId);
                // A row without types keeps null change-overs and a zero total.
                Assert.Null(changeovers[1].Changeovers);
                Assert.Equal(0, changeovers[1].TotalMin);
            }
        }

        [Fact]
        public void F16_ShiftsAndTeamsPerDay()
        {
            using (var service = new TestService(new
            {
                ShiftHistoryStatistics = new object[]
                {
                    new { PeriodStartTime = May2, PeriodEndTime = May2.AddDays(1), ProdPlace_Id = 1, Team_Id = 3, TeamName = "Red", ShiftStartTime = May2,
                        ShiftEndTime = May2.AddHours(8), TimeZone = "Europe/Berlin", OEE = 0.5, TotalProducedAmount = 100.0, TotalProducedAmountOEE = 90.0 },
                    new { PeriodStartTime = May1.AddHours(6), PeriodEndTime = Month.ToDate, ProdPlace_Id = 2, Team_Id = 0, TimeZone = "UTC", TotalProducedAmount = 50.0, TotalProducedAmountOEE = 40.0 }
                },
                TeamHistoryStatistics = new object[]
                {
                    new { PeriodStartTime = May2, PeriodEndTime = May2.AddDays(1), ProdPlace_Id = 1, Team_Id = 3, TeamName = "Red", OEE = 0.7, TotalProducedAmountOEE = 80.0 },
                    new { PeriodStartTime = May1.AddHours(6), PeriodEndTime = May2, ProdPlace_Id = 2, Team_Id = -1, TotalProducedAmount = 0.0 },
                    new { PeriodStartTime = May1.AddHours(6), PeriodEndTime = May2, ProdPlace_Id = 1, Team_Id = -1, TotalProducedAmount = 20.0 }
                }
            }))
            {
                var report = Report(service);
                var shifts = Load(report, () => report.GetShiftsDailyData());
                // Sorted by period start: place 2's day from May1 06:00 comes before place 1's day
                // from May2.
                Assert.Equal(new[] { 2, 1 }, shifts.Select(s => s.ProdPlaceId));
                // A period that ends at the selection end keeps that end; any other period ends
                // one second before its stored end.
                Assert.Equal(new[] { Month.ToDate, May2.AddDays(1).AddSeconds(-1) }, shifts.Select(s => s.PeriodEnd));
                Assert.Equal(new[] { "Day 05-01", "Day 05-02" }, shifts.Select(s => s.PeriodName));
                // Place 2's row has no team and is expected to show its TotalProducedAmount of 50;
                // team 3's row shows its TotalProducedAmountOEE of 90.
                Assert.Equal(new double?[] { 50, 90 }, shifts.Select(s => s.Data.ProducedAmountOEE));
                Assert.Equal("Europe/Berlin", shifts[1].Data.StartTime.Zone.Id);
                Assert.Equal("Red", shifts[1].Data.TeamName);
                var teams = Load(report, () => report.GetTeamsDailyData());
                // Team -1 is named c_NoTeam and shows its TotalProducedAmount of 20; place 2's
                // no-team row, with an amount of 0, is dropped.
                Assert.Equal(new[] { "c_NoTeam", "Red" }, teams.Select(t => t.Data.TeamName));
                Assert.Equal(new double?[] { 20, 80 }, teams.Select(t => t.Data.ProducedAmountOEE));
                Assert.Equal(0.7, teams[1].Data.OEE);
            }
        }

        [Fact]
        public void F17_AmountsWithGoals()
        {
            // The goal is always the produced amount + 10.
            object Amount(int id, decimal produced, string division) =>
                new { FactoryDivisionId = id, TotalProducedAmount = produced, AmountGoal = produced + 10, Units = "pcs", FactoryDivision = division };
            using (var service = new TestService(new
            {
                FactoryDivisionAmountOeeWithGoal = new[] { Amount(1, 100, "Prodplace"), Amount(2, 50, "Prodplace") },
                FactoryDivisionAmountWithGoal = new[] { Amount(1, 110, "Site"), Amount(2, 60, "Site"), Amount(1, 999, "Prodplace") }
            }))
            {
                var report = Report(service);
                // The argument becomes SystemUnits, while the row's own Units stay pcs.
                var oee = Load(report, () => report.GetOeeAmounts("kg"));
                Assert.Equal(new[] { 1, 2 }, oee.Select(a => a.Machine_Id));
                Assert.Equal(new[] { 100m, 50m }, oee.Select(a => a.TotalProducedAmount));
                Assert.Equal(new[] { "pcs", "kg" }, new[] { oee[0].Units, oee[0].SystemUnits });
                // Only Site rows are read for EntityType.Site; the Prodplace row with 999 is
                // skipped.
                var amounts = Load(report, () => report.GetAmounts("kg", EntityType.Site));
                Assert.Equal(new[] { 110m, 60m }, amounts.Select(a => a.TotalProducedAmount));
                Assert.Equal(120m, amounts[0].AmountGoal);
            }
        }

        [Fact]
        public void F18_LogBookNotesPlaceInfoAndOperatorTasks()
        {
            using (var service = new TestService(new
            {
                LogBookNoteStatus = new object[] { new { Id = 1, Text = "Check oil", Signature = "JD", IsRead = 1, TargetTeams = new[] { "Red", "Blue" } },
                    new { Id = 2, Text = "Other", Signature = "XY" }, new { Id = 3, Text = "Clean", Signature = "JD" } },
                ProdPlace = new object[] { new { ProdPlace_Id = 1, Name = "Press A", OsId = 21 }, new { ProdPlace_Id = 2, Name = "Lathe B", OsId = 22 },
                    new { ProdPlace_Id = 9, Name = "not selected" } },
                TaskHistory = new object[]
                {
                    new { TaskHistory_Id = 100, Task_Id = 1, ProdPlace_Id = 2, Name = "Clean", Status = "Done", ScheduleType = "Daily", SubTasks = new[] { new { Name = "Wipe", SequenceNumber = 1 } } },
                    new { TaskHistory_Id = 101, Task_Id = 2, ProdPlace_Id = 1, Name = "Oil", Status = "Open" },
                    new { TaskHistory_Id = 102, Task_Id = 1, ProdPlace_Id = 2, Name = "Clean", Status = "Open" }
                }
            }))
            {
                var report = Report(service);
                var notes = Load(report, () => report.GetLogBookNotesList());
                // Only notes signed JD, the selection's signature, are kept.
                Assert.Equal(new[] { 1, 3 }, notes.Select(n => n.Note_Id));
                // Target teams are joined with ", ", and a note without targets gets an empty
                // string.
                Assert.Equal(new[] { "Red, Blue", "" }, notes.Select(n => n.Note_Target_Team_Names));
                Assert.Equal(1, notes[0].Note_Reading_Status);
                var places = Load(report, () => report.GetProdplaceInfo());
                // Place 9 is dropped, and OsId is carried over from the rows.
                Assert.Equal(new[] { "Press A", "Lathe B" }, places.Select(p => p.Name));
                Assert.Equal(22, places[1].OsId);
                var tasks = Load(report, () => report.GetOperatorTaskEntities());
                // The two histories of task 1 at place 2 are expected together, in id order,
                // before task 2 at place 1.
                Assert.Equal(new long[] { 100, 102, 101 }, tasks.Select(t => t.TaskHistoryId));
                Assert.Equal(new[] { "Lathe B", "Lathe B", "Press A" }, tasks.Select(t => t.ProdplaceName));
                // Status and ScheduleTypeName become c_ names, while status keeps the raw value.
                Assert.Equal(new[] { "c_Done", "Done", "c_Daily" }, new[] { tasks[0].Status, tasks[0].status, tasks[0].ScheduleTypeName });
                Assert.Equal("Wipe", tasks[0].SubTasks.Single().Name);
                // A task without sub-tasks gets an empty list, not null.
                Assert.Empty(tasks[2].SubTasks);
            }
        }

        [Fact]
        public void Aggregates_SumAmountsAndCountEachProductGoalOnce()
        {
            // An empty list gives a produced amount of 0 and keeps the given units.
            var empty = ASLClient.Mapper.AmountMapper.Aggregate(new List<Amount>(), 1, "pcs");
            Assert.Equal((0m, "pcs"), (empty.TotalProducedAmount, empty.Units));
            // Produced and scrapped amounts are summed: 300 + 100 and 6 + 2.
            var oee = ASLClient.Mapper.OeeMapper.Aggregate(new List<Oee>
            {
                new Oee { PlanProdTimeSpan = TimeSpan.FromHours(3), TotalProducedAmount = 300, TotalScrappedAmount = 6 },
                new Oee { PlanProdTimeSpan = TimeSpan.FromHours(1), TotalProducedAmount = 100, TotalScrappedAmount = 2 }
            });
            Assert.Equal((400.0, 8.0), (oee.TotalProducedAmount, oee.TotalScrappedAmount));
            ProductChangeover Type(string type) => new ProductChangeover
                { Type = type, MachineId = 1, ProductNumber = "P", Count = 1, Total = TimeSpan.FromMinutes(20), Goal = TimeSpan.FromMinutes(30) };
            // Two types of the same product: the totals add to 40 minutes, while the goal of 30
            // minutes is counted once.
            var total = ASLClient.Mapper.ProductChangeoverMapper.Aggregate(new List<ProductChangeover> { Type("Tool"), Type("Clean") });
            Assert.Equal((40.0, 30.0), (total.TotalMin, total.GoalMin));
        }
    }
}
