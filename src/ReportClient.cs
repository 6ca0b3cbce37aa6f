/*
 * Collects the data sets a production report needs from the ASL services for one ReportSelection,
 * and stores many results in fields so repeated report sections can reuse them. The caller passes
 * the factory tree and machine id lists to InitialSetMachineIds, then calls SetSelectionFilters,
 * which builds a DataFilter for the selected range and for fixed comparison windows (previous
 * week, three and four weeks starting four weeks back, six and twelve months). Each getter builds
 * a typed ASL client inside a lambda given to AslDataProvider.Get and maps the raw result to
 * report entities. Periodic getters label each period with the supplied periodNameGetter and trim
 * its end, and the rounding helpers align period start times to the configured day and week start
 * before they go into a PeriodGrouping.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ASL;
using ASL.Abstract.Entities;
using ASL.Client;
using ASL.Client.Amount;
using ASL.Client.ChangeOver;
using ASL.Client.MeanTime;
using ASL.Client.ProductionTime;
using Polly;
using ASL.Client.Scrap;
using ASL.Client.Speed;
using ASL.Services.Services.Articles;
using ASL.Services.Services.DowntimeOccasion;
using ASL.Services.Services.DowntimeType;
using ASL.Services.Services.FactoryStructure;
using ASL.Services.Services.LogBookNote;
using ASL.Services.Services.Name;
using ASL.Services.Services.OEE;
using ASL.Services.Services.OperatorTask.TaskHistory;
using ASL.Services.Services.OverallStatistics;
using ASL.Services.Services.OverallStatistics.TeamHistory;
using ASL.Services.Services.ProductionTime;
using ASL.Services.Services.Settings;
using ASL.Services.Services.Speed;
using ASLClient.CustomClients;
using ASLClient.Entities;
using ASLClient.Mapper;
using BRATAFEN.BL.Common.Classes;
using BRATAFEN.BL.Common.Classes.Report;
using BRATAFEN.BL.Common.Extensions;
using OrderStatisticsField = ASL.Services.Services.OverallStatistics.OrderStatisticsField;
using PeriodType = ASL.Services.Services.OperatorTask.TaskHistory.PeriodType;

namespace ASLClient
{
    public class ReportClient
    {
        /// <summary>
        /// Passed to the ASL clients below as their maximum age in seconds, so a change here
        /// affects every client built with it.
        /// </summary>
        private const int MAX_AGE_SECS = 10;
        /// <summary>
        /// Plain URL string taken from AslUrl.Value in the constructor; each client below is built
        /// with it, including the AslService used for per-prodplace downtime types.
        /// </summary>
        readonly string aslUrl;
        readonly ReportSelection selection;
        /// <summary>
        /// Source of the data: every fetch except the customer logo goes through its Get method,
        /// and the request-counting and cache-only methods below only delegate to it.
        /// </summary>
        readonly AslDataProvider aslData;

        /// <summary>
        /// Translates the report's periodic selection into the service PeriodType, with
        /// FreeSelection mapped to All. CreateAslPeriodGrouping reads it with TryGetValue, so a
        /// value missing here, such as NotSet, yields the default PeriodType instead of an
        /// exception.
        /// </summary>
        readonly Dictionary<PeriodicSelectionType, PeriodType> aslPeriodTypes = new Dictionary<PeriodicSelectionType, PeriodType>
        {
            { PeriodicSelectionType.Minute, PeriodType.Minute },
            { PeriodicSelectionType.Hour, PeriodType.Hour },
            { PeriodicSelectionType.Day, PeriodType.Day },
            { PeriodicSelectionType.Week, PeriodType.Week },
            { PeriodicSelectionType.Month, PeriodType.Month },
            { PeriodicSelectionType.FreeSelection, PeriodType.All }
        };

        /// <summary>
        /// Produces period labels from the period type, the period start and a flag; only
        /// GetOeePeriodic12MonthsDataByMonth passes true, every other caller passes false.
        /// </summary>
        readonly Func<PeriodicSelectionType, DateTime, bool, string> periodNameGetter;

        /// <summary>
        /// Set only by InitialSetMachineIds. prodplaceIds and operatorStationIds also drive the
        /// per-machine loops, and the GetComplete methods compare prodplaceIds.Count with the size
        /// of their dictionaries.
        /// </summary>
        List<int> siteIds;
        List<int> departmentIds;
        List<int> operatorStationIds;
        List<int> prodplaceIds;

        /// <summary>
        /// Comma-joined forms of the id lists above, built once in InitialSetMachineIds.
        /// GetSelectionFilter uses them whenever no explicit machine selection applies, and they
        /// stay null until that method has run.
        /// </summary>
        string sitesStr;
        string departmentsStr;
        string operatorStationsStr;
        string prodplacesStr;

        /// <summary>
        /// Site tree from InitialSetMachineIds; GetOperatorTaskEntities searches it three levels
        /// below the sites to find prodplace names.
        /// </summary>
        List<SiteNode> factoryStructure;

        /// <summary>
        /// Filter for the selected range; aslFilterPeriodic is the same selection starting at
        /// GetPeriodicStartTime. Both are assigned only in SetSelectionFilters, so a getter called
        /// earlier hands a null filter to its client.
        /// </summary>
        DataFilter aslFilter;
        DataFilter aslFilterPeriodic;

        /// <summary>
        /// Window boundaries computed in SetSelectionFilters from its today argument; the
        /// DataFilter fields next to them hold the same windows combined with the rest of the
        /// selection.
        /// </summary>
        DateTime date12MonthsStart;
        DateTime date12MonthsEnd;
        DateTime datePrevWeekEnd;

        DataFilter aslPrevWeekFilter;
        DataFilter aslLast3Weeks4WeeksAgoFilter;
        DateTime date4Weeks4WeeksAgoStart;
        DateTime date4Weeks4WeeksAgoEnd;
        DataFilter aslLast4Weeks4WeeksAgoFilter;
        DateTime datePrevWeekStart;
        DataFilter aslLast6MonthsFilter;
        DataFilter aslLast12MonthsFilter;

        /// <summary>
        /// Result caches. Fields filled with ??= keep any non-null result, even an empty list,
        /// while methods that test for null or empty request again as long as the stored list is
        /// empty.
        /// </summary>
        List<OrderStat> baseOrdersStatisticsList;
        List<OrderStat> ordersStatisticsList;
        /// <summary>
        /// Per-machine caches keyed by prodplace or operator station id. An id is requested only
        /// while it is absent, and an id whose fetch returns null stays absent, so the next call
        /// retries it.
        /// </summary>
        Dictionary<int, List<OrderStat>> ordersStatisticsOEEByPp = new Dictionary<int, List<OrderStat>>();
        Dictionary<int, List<OrderStat>> ordersStatisticsOEEByOs = new Dictionary<int, List<OrderStat>>();
        List<OrderStat> ordersStatisticsOEE;

        List<PeriodicData<OrderHistoryStat>> ordersDailyData;
        List<PeriodicData<OrderHistoryStat>> ordersPeriodicData;

        List<OrderSimple> ordersList;

        List<Oee> oee;
        List<Oee> last4Weeks4WeeksAgoOee;
        List<Oee> prevWeekOee;
        List<Oee> last6MonthsOee;
        List<Oee> last12MonthsOee;
        List<PeriodicData<Oee>> oeePeriodic3Weeks4WeeksAgoDataByWeek;
        List<PeriodicData<Oee>> oeePeriodicData;
        /// <summary>
        /// Lookup from period start to (period name, OEE) pairs, filled by GetOeeGroupedByPeriods
        /// for the period type of the call that fetched it.
        /// </summary>
        Lookup<DateTime, Tuple<string, Oee>> oeeGroupedByPeriods;

        List<RealProductionTime> realProductionTimeList;
        List<RealProductionTime> realProductionTimeLast12MonthsList;
        List<RealProductionTime> realProductionTimeLast4Weeks4WeeksAgoList;
        List<RealProductionTime> realProductionTimePrevWeekList;
        List<PeriodicData<RealProductionTime>> productionTimePeriodicData;
        List<MeanTime> meanTimes;

        List<ScrapStatistics> scrapInfo;
        /// <summary>
        /// Keyed by prodplace ids, or by operator station ids when there are no prodplace ids, as
        /// GetScrapInfoByPpOrOs decides on each call.
        /// </summary>
        Dictionary<int, List<ScrapStatistics>> scrapInfoByPpOrOs = new Dictionary<int, List<ScrapStatistics>>();
        List<ScrapByArticle> scrapsByArticles;

        Speed groupedSpeed;
        List<PeriodicData<Speed>> speedPeriodicData;
        List<Speed> speeds;

        List<ChangeOverTime> changeOverTimes;
        List<ChangeOverTime> changeOverTimesLast12Months;
        List<ChangeOverTime> changeOverTimesLast4Weeks4WeeksAgo;
        List<ChangeOverTime> changeOverTimesPrevWeek;

        List<DowntimeTypeStat> downtimeTypes;
        List<DowntimeTypeStat> downtimeTypesLast12Months;
        List<DowntimeTypeStat> downtimeTypesLast4Weeks4WeeksAgo;
        List<DowntimeTypeStat> downtimeTypesPrevWeek;
        Dictionary<int, List<DowntimeTypeStat>> downtimeTypesByPp = new Dictionary<int, List<DowntimeTypeStat>>();
        List<DowntimeStatistics> downtimeStatistics;
        Dictionary<int, List<DowntimeStatistics>> downtimeStatisticsByPP = new Dictionary<int, List<DowntimeStatistics>>();
        List<DowntimeTypeStat> dttsLast6Months;
        List<PeriodicData<List<DowntimeTypeStat>>> dtTypesPeriodicData;
        List<DowntimeTypeGroup> downtimeTypeGroupList;

        List<DtoDetailed> dtoList;
        List<Alarm> alarms;

        List<ProductChangeoverStat> productChangeoverData;

        List<PeriodicData<ShiftStat>> shiftsDailyData;
        List<PeriodicData<ShiftStat>> teamsDailyData;

        List<Amount> oeeAmounts;
        List<Amount> amounts;

        List<LogBookNotes> logBookNotesList;

        List<ProdPlace> prodPlaceInfo;

        List<OT_Task> operatorTaskEntities;

        /// <summary>
        /// Only stores its arguments; no request is made here, and InitialSetMachineIds and
        /// SetSelectionFilters still have to run before the id strings and filters exist.
        /// </summary>
        public ReportClient(AslUrl aslUrl, ReportSelection selection, AslDataProvider aslData,
            Func<PeriodicSelectionType, DateTime, bool, string> periodNameGetter)
        {
            this.aslUrl = aslUrl.Value;
            this.selection = selection;
            this.aslData = aslData;
            this.periodNameGetter = periodNameGetter;
        }


        /// <summary>
        /// True when the provider's AnyPendingRequest returns false.
        /// </summary>
        public bool IsDataReady()
        {
            return !this.aslData.AnyPendingRequest();
        }

        public Stream GetCustomerLogo()
        {
            return this.aslData.GetCustomerLogo(aslUrl);
        }

        /// <summary>
        /// Switches the provider to UseCacheOnly; whether later getters still reach the services
        /// then depends on the provider.
        /// </summary>
        public void DisconnectProviderFromAsl()
        {
            this.aslData.UseCacheOnly();
        }

        /// <summary>
        /// Starts the provider's request count. Pair it with HasAslRequested, which reads the count
        /// and stops counting, to learn whether the getters called in between issued any request.
        /// </summary>
        public void InitCheckForNewAslRequests()
        {
            this.aslData.RestartRequestCounting();
        }

        public bool HasAslRequested()
        {
            return this.aslData.GetRequestsCountAndStop() > 0;
        }

        /// <summary>
        /// Returns the selected values joined by JoinStr with commas, or null for a null or empty
        /// list, so GetSelectionFilter treats an empty selection the same as a missing one.
        /// </summary>
        string GetCommaJoinedSelectionIds<T, U>(List<T> list, Func<T, U> getId)
        {
            return list != null && list.Any() ? list.Select(getId).JoinStr(",") : null;
        }

        /// <summary>
        /// Builds the DataFilter for the selection. from and to default to the selected range,
        /// isTopLevelMachineUsed defaults to the specification's UseTopLevelMachine, and a
        /// prodPlaceId or osId argument replaces the computed prodplace or operator station list,
        /// which is how the per-machine getters narrow a filter to one id. A dimension the
        /// specification does not have is always null.
        /// </summary>
        DataFilter GetSelectionFilter(DateTime? from = null, DateTime? to = null, string prodPlaceId = null, string osId = null, bool? isTopLevelMachineUsed = null)
        {
            var useTopLevelMachine = isTopLevelMachineUsed ?? selection.Specification.UseTopLevelMachine;
            var date = ASL.Client.ASLPeriodFactory.Range(from ?? selection.TimeSelection.SelectedTime.FromDate, to ?? selection.TimeSelection.SelectedTime.ToDate);
            // Teams, downtime types and groups, orders, articles and tasks come only from the
            // explicit selection; the null-conditional access on DowntimeKinds turns a missing
            // kinds object into a null entry.
            var teams = selection.Specification.HasTeams
                ? GetCommaJoinedSelectionIds(selection.Teams, t => t.Id)
                : null;
            // With no explicit machine selection, or when the top-level machine is used, the
            // whole-factory id string from InitialSetMachineIds is taken; otherwise only the
            // selected departments. Operator stations and sites below follow the same rule.
            var departments = selection.Specification.HasDepartments
                ? selection.Machines.IsEmptyMachineSelectionInModel || useTopLevelMachine
                    ? this.departmentsStr
                    : GetCommaJoinedSelectionIds(selection.Machines.Departments, d => d.Id)
                : null;
            var osIds = selection.Specification.HasOperatorStations
                ? selection.Machines.IsEmptyMachineSelectionInModel || useTopLevelMachine
                    ? this.operatorStationsStr
                    : GetCommaJoinedSelectionIds(selection.Machines.OperatorStations, os => os.Id)
                : null;
            var downtimeTypes = selection.Specification.HasDowntimeTypes
                ? GetCommaJoinedSelectionIds(selection.DowntimeKinds?.Types, t => t.Id)
                : null;
            var downtimeTypeGroups = selection.Specification.HasDowtimeTypeGroups
                ? GetCommaJoinedSelectionIds(selection.DowntimeKinds?.Groups, g => g.Id)
                : null;

            var orderIds = selection.Specification.HasOrders
                ? GetCommaJoinedSelectionIds(selection.Orders, o => o.Id)
                : null;

            var articleNos = selection.Specification.HasArticles
                ? GetCommaJoinedSelectionIds(selection.Articles, a => a.ArticleNo)
                : null;

            var taskIds = selection.Specification.HasTasks
                ? GetCommaJoinedSelectionIds(selection.Tasks, t => t.Id)
                : null;

            var sites = selection.Specification.HasSites
                ? selection.Machines.IsEmptyMachineSelectionInModel || useTopLevelMachine
                    ? this.sitesStr
                    : GetCommaJoinedSelectionIds(selection.Machines.Sites, t => t.Id)
                : null;

            // When only one prodplace or order is allowed and no machine is selected, the operator
            // station list is dropped, so the filter relies on the other machine dimensions.
            if (selection.Specification.OnePpOrOrderAllowed && selection.Machines.IsEmptyMachineSelectionInModel)
            {
                osIds = null;
            }
            // Prodplaces use the same rule the other way round: explicit ids only when a selection
            // exists and the top-level machine is not used, else the whole-factory string.
            var useProdplaceSelection = !selection.Machines.IsEmptyMachineSelectionInModel && !useTopLevelMachine;
            var prodPlaces = selection.Specification.HasProdPlaces
                ? useProdplaceSelection
                    ? GetCommaJoinedSelectionIds(selection.Machines.ProdPlaces, t => t.Id)
                    : this.prodplacesStr
                : null;
            // If no machine dimension produced a value, the prodplace entry becomes the string "0"
            // rather than null. Example: a specification without sites, departments, operator
            // stations and prodplaces leaves all four null and lands here.
            if (osIds == null && departments == null && sites == null && prodPlaces == null)
            {
                prodPlaces = "0";
            }
            // The override arguments win over the computed lists, but departments and sites
            // computed above stay in the filter, so a one-prodplace filter is still limited by
            // them.
            return new DataFilter(date, prodPlaceId ?? prodPlaces, departments, osId ?? osIds, orderIds, null,
                teams, downtimeTypes, downtimeTypeGroups, null, articleNos, sites, taskIds, null);
        }

        /// <summary>
        /// Has to run before SetSelectionFilters and the getters: it stores the tree and id lists
        /// and precomputes the comma-joined strings that GetSelectionFilter, GetOrders and
        /// GetProdplaceInfo read.
        /// </summary>
        public void InitialSetMachineIds(List<SiteNode> factoryStructure, List<int> siteIds, List<int> departmentIds,
            List<int> operatorStationIds, List<int> prodplaceIds)
        {
            this.factoryStructure = factoryStructure;
            this.siteIds = siteIds;
            this.departmentIds = departmentIds;
            this.operatorStationIds = operatorStationIds;
            this.prodplaceIds = prodplaceIds;
            this.sitesStr = siteIds.JoinStr(",");
            this.departmentsStr = departmentIds.JoinStr(",");
            this.operatorStationsStr = operatorStationIds.JoinStr(",");
            this.prodplacesStr = prodplaceIds.JoinStr(",");
        }
        /// <summary>
        /// For Hour and Minute periods the exact selection start is kept; for longer periods only
        /// its date at midnight is used. GetStartTimeForPeriod then shifts that value for the
        /// selection's periodic type.
        /// </summary>
        private DateTime GetPeriodicStartTime()
        {
            var startTime = selection.TimeSelection.Period == SelectionTimePeriods.Hour ||
                selection.TimeSelection.Period == SelectionTimePeriods.Minute
                    ? selection.TimeSelection.SelectedTime.FromDate
                    : selection.TimeSelection.SelectedTime.FromDate.Date;
            return GetStartTimeForPeriod(selection.TimeSelection.PeriodicSelection, startTime);
        }

        /// <summary>
        /// Moves to the next whole minute unless the seconds are already zero. Example: 10:15:30
        /// plus one minute is 10:16:30, minus 30 seconds gives 10:16:00, while 10:15:00 comes back
        /// unchanged.
        /// </summary>
        private DateTime RoundUpToMinute(DateTime fromDate)
        {
            return fromDate.AddMinutes(fromDate.Second == 0 ? 0 : 1).AddSeconds(-fromDate.Second);
        }

        /// <summary>
        /// Moves to the next whole hour unless minutes and seconds are both zero. Example: 10:15:30
        /// becomes 11:15:30, then 11:00:30, then 11:00:00; 10:00:00 stays as it is.
        /// </summary>
        private DateTime RoundUpToHour(DateTime fromDate)
        {
            var dtValue = fromDate.AddHours(fromDate.Second == 0 && fromDate.Minute == 0 ? 0 : 1);
            dtValue = dtValue.AddMinutes(-fromDate.Minute);
            return dtValue.AddSeconds(-fromDate.Second);
        }

        /// <summary>
        /// Moves to the configured day start on or after fromDate. Example with StartTimeOfDay
        /// 06:00: 08:00 is shifted by minus two hours to 06:00 the same day, and because 06:00 is
        /// before 08:00 a day is added, giving 06:00 the next day; 05:00 becomes 06:00 the same
        /// day.
        /// </summary>
        private DateTime RoundUpToDay(DateTime fromDate)
        {
            return fromDate.Add(selection.TimeConfig.StartTimeOfDay - fromDate.TimeOfDay).AddDays(selection.TimeConfig.StartTimeOfDay >= fromDate.TimeOfDay ? 0 : 1);
        }

        /// <summary>
        /// Moves to the configured week start on or after fromDate. The day is first moved to
        /// FirstDayOfWeek by comparing integer values with DayOfWeek, then StartTimeOfWeek replaces
        /// the time. Example: FirstDayOfWeek with value 1, a Wednesday (3) at 10:00 and
        /// StartTimeOfWeek 06:00 give Monday 06:00, which is before fromDate, so seven days are
        /// added.
        /// </summary>
        private DateTime RoundUpToWeek(DateTime fromDate)
        {
            var day = fromDate.AddDays((int)selection.TimeConfig.FirstDayOfWeek - (int)fromDate.DayOfWeek)
                    .Add(selection.TimeConfig.StartTimeOfWeek - fromDate.TimeOfDay);
            return day >= fromDate ? day : day.AddDays(7);
        }

        /// <summary>
        /// Returns midnight on the first day of fromDate's month, whatever its day and time.
        /// </summary>
        private DateTime RoundUpToMonth(DateTime fromDate)
        {
            return new DateTime(fromDate.Year, fromDate.Month, 1);
        }

        /// <summary>
        /// Month and any value not listed, including FreeSelection and NotSet, fall to the month
        /// rule.
        /// </summary>
        private DateTime RoundUpDateUsingPeriod(DateTime fromDate, PeriodicSelectionType period) =>
            period switch
            {
                PeriodicSelectionType.Minute => RoundUpToMinute(fromDate),
                PeriodicSelectionType.Hour => RoundUpToHour(fromDate),
                PeriodicSelectionType.Day => RoundUpToDay(fromDate),
                PeriodicSelectionType.Week => RoundUpToWeek(fromDate),
                _ => RoundUpToMonth(fromDate)
            };

        /// <summary>
        /// Only Hour clears minutes and seconds; Minute and every other value clear seconds only.
        /// </summary>
        public DateTime RoundDownDateUsingMinOrHourPeriod(DateTime fromDate, PeriodicSelectionType period)
        {
            return period switch
            {
                PeriodicSelectionType.Minute => RoundDownToMinute(fromDate),
                PeriodicSelectionType.Hour => RoundDownToHour(fromDate),
                _ => RoundDownToMinute(fromDate)
            };
        }

        private DateTime RoundDownToMinute(DateTime fromDate) => fromDate.AddSeconds(-fromDate.Second);

        private DateTime RoundDownToHour(DateTime fromDate) => fromDate.AddMinutes(-fromDate.Minute).AddSeconds(-fromDate.Second);

        /// <summary>
        /// The start time depends on the current selection, not on the filter a request uses, so
        /// the twelve-month and three-week OEE requests also take their grouping start from the
        /// selected range. The last argument is the constant 1.
        /// </summary>
        private PeriodGrouping CreateAslPeriodGrouping(PeriodicSelectionType period)
        {
            aslPeriodTypes.TryGetValue(period, out PeriodType periodType);
            var periodStartTime = RoundUpDateUsingPeriod(GetPeriodicStartTime(), period);
            return new PeriodGrouping(periodType, periodStartTime, selection.TimeConfig.FirstDayOfWeek, 1);
        }

        /// <summary>
        /// Day and Week add the configured start-of-day or start-of-week hours, minutes and seconds
        /// to the start; Hour and Minute replace it from the selection's FromDate; Month and the
        /// remaining types return it unchanged.
        /// </summary>
        private DateTime GetStartTimeForPeriod(PeriodicSelectionType type,
            DateTime? selectionStartTime = null)
        {
            var startTime = selectionStartTime ?? this.selection.TimeSelection.SelectedTime.FromDate.Date;
            switch (type)
            {
                case PeriodicSelectionType.Day:
                    // A start hour after 12 first steps back one day. Example: StartTimeOfDay
                    // 22:00 on a midnight start gives 22:00 the previous day, while 06:00 gives
                    // 06:00 the same day.
                    startTime = startTime.AddDays(selection.TimeConfig.StartTimeOfDay.Hours > 12 ? -1 : 0);
                    startTime = startTime.AddHours(selection.TimeConfig.StartTimeOfDay.Hours);
                    startTime = startTime.AddMinutes(selection.TimeConfig.StartTimeOfDay.Minutes);
                    startTime = startTime.AddSeconds(selection.TimeConfig.StartTimeOfDay.Seconds);
                    break;
                case PeriodicSelectionType.Week:
                    startTime = startTime.AddDays(selection.TimeConfig.StartTimeOfWeek.Hours > 12 ? -1 : 0);
                    startTime = startTime.AddHours(selection.TimeConfig.StartTimeOfWeek.Hours);
                    startTime = startTime.AddMinutes(selection.TimeConfig.StartTimeOfWeek.Minutes);
                    startTime = startTime.AddSeconds(selection.TimeConfig.StartTimeOfWeek.Seconds);
                    break;
                case PeriodicSelectionType.Hour:
                    if (selection.TimeSelection.SelectedTime != null)
                    {
                        // The rounding follows the selection's PeriodicSelection, not type. With
                        // PeriodicSelection Hour, FromDate 10:15:30 rounds down to 10:00:00 and
                        // becomes 11:00:00.
                        startTime = RoundDownDateUsingMinOrHourPeriod(selection.TimeSelection.SelectedTime.FromDate, selection.TimeSelection.PeriodicSelection);
                        startTime = startTime.AddHours(1);
                    }

                    break;
                case PeriodicSelectionType.Minute:
                    if (selection.TimeSelection.SelectedTime != null)
                    {
                        // With PeriodicSelection Minute, FromDate 10:15:30 rounds down to 10:15:00
                        // and becomes 10:16:00.
                        startTime = RoundDownDateUsingMinOrHourPeriod(selection.TimeSelection.SelectedTime.FromDate, selection.TimeSelection.PeriodicSelection);
                        startTime = startTime.AddMinutes(1);
                    }

                    break;
            }

            return startTime;
        }

        /// <summary>
        /// Computes every DataFilter the getters use. It must run after InitialSetMachineIds,
        /// because GetSelectionFilter reads the machine id strings, and before any getter. All
        /// windows derive from the today argument, not the clock.
        /// </summary>
        public void SetSelectionFilters(DateTime today)
        {
            aslFilter = GetSelectionFilter();
            aslFilterPeriodic = GetSelectionFilter(GetPeriodicStartTime());

            // Subtracting Day minus one gives the first of the month with today's time kept; for
            // day 15 that is 14 days back. The twelve-month window runs from that point twelve
            // months earlier to one second before it.
            var firstDayOfCurrentMonth = today.AddDays(1d - today.Day);
            date12MonthsStart = firstDayOfCurrentMonth.AddMonths(-12);
            date12MonthsEnd = date12MonthsStart.AddMonths(12).AddSeconds(-1);
            aslLast12MonthsFilter = GetSelectionFilter(date12MonthsStart, date12MonthsEnd);

            // The current week start from StartOfWeek, moved back 28 days, plus StartTimeOfWeek.
            // The three-week window spans 21 days from there minus one second.
            var date4WeeksAgoWeekStart = today.StartOfWeek(selection.TimeConfig.FirstDayOfWeek).AddDays(-4 * 7);
            var Last3Weeks4WeeksAgoStart = date4WeeksAgoWeekStart.Add(selection.TimeConfig.StartTimeOfWeek);
            var Last3Weeks4WeeksAgoEnd = Last3Weeks4WeeksAgoStart.AddDays(3 * 7).AddSeconds(-1);
            aslLast3Weeks4WeeksAgoFilter = GetSelectionFilter(Last3Weeks4WeeksAgoStart, Last3Weeks4WeeksAgoEnd);

            // Same start as the three-week window, computed the same way; the end adds 28 days, so
            // the window stops one second before the current week's start time.
            date4Weeks4WeeksAgoStart = today.StartOfWeek(selection.TimeConfig.FirstDayOfWeek).AddDays(-4 * 7)
                .Add(selection.TimeConfig.StartTimeOfWeek);
            date4Weeks4WeeksAgoEnd = Last3Weeks4WeeksAgoStart.AddDays(4 * 7).AddSeconds(-1);
            aslLast4Weeks4WeeksAgoFilter = GetSelectionFilter(date4Weeks4WeeksAgoStart, date4Weeks4WeeksAgoEnd);

            // Previous week: seven days before the current week start plus StartTimeOfWeek,
            // lasting seven days minus one second.
            datePrevWeekStart = today.StartOfWeek(selection.TimeConfig.FirstDayOfWeek).AddDays(-1 * 7)
                .Add(selection.TimeConfig.StartTimeOfWeek);
            datePrevWeekEnd = datePrevWeekStart.AddDays(1 * 7).AddSeconds(-1);
            aslPrevWeekFilter = GetSelectionFilter(datePrevWeekStart, datePrevWeekEnd);

            // From six months before today up to today, keeping today's time of day at both ends.
            aslLast6MonthsFilter = GetSelectionFilter(today.AddMonths(-6), today);
        }

        /// <summary>
        /// Reads aslFilter, so SetSelectionFilters must run first. Only divisions linked to
        /// articles, orders, teams or tasks keep their ids.
        /// </summary>
        public List<int> GetFilteredMachines(Entities.FactoryDivision machineType)
        {
            List<FactoryDivisionConnections> nodes = aslData.Get(() =>
                new ASL.Client.FactoryStructure.FactoryDivisionConnectionsClient(this.aslUrl,
        this.aslFilter, machineType, MAX_AGE_SECS));

            // A null provider result gives null rather than an empty list.
            return nodes?
                .Where(r => r.HasArticles || r.HasOrders || r.HasTeams || r.HasTasks)
                .Select(f => f.FactoryDivisionId)
                .ToList();
        }

        /// <summary>
        /// Loads the factory tree without any selection filter and maps it; nothing is cached here,
        /// and the result has the type InitialSetMachineIds takes first.
        /// </summary>
        public List<SiteNode> GetFactoryStructure()
        {
            return aslData.Get(() =>
                    new FactoryStructureClient(this.aslUrl, MAX_AGE_SECS))
                .Map();
        }

        public List<Entities.Setting> GetSettings(List<int> systemSettingsIds)
        {
            return aslData.Get(() =>
                    new SettingsClient(this.aslUrl, systemSettingsIds, MAX_AGE_SECS))
                .Map();
        }

        /// <summary>
        /// Builds a fresh filter with isTopLevelMachineUsed false, so an explicit machine selection
        /// is used even when the specification would use the top-level machine.
        /// </summary>
        public List<NameEntity> GetSelectionNames()
        {
            return aslData.Get(() =>
                    new NameClient(aslUrl, GetSelectionFilter(isTopLevelMachineUsed: false), MAX_AGE_SECS)).Map();

        }

        /// <summary>
        /// OperatorStation, Department and Site map one to one; every other entity type becomes
        /// Prodplace.
        /// </summary>
        private ASL.Abstract.Entities.FactoryDivision EntityTypeToFactoryDivision(EntityType machineType) =>
            machineType switch
            {
                EntityType.OperatorStation => ASL.Abstract.Entities.FactoryDivision.OperatorStation,
                EntityType.Department => ASL.Abstract.Entities.FactoryDivision.Department,
                EntityType.Site => ASL.Abstract.Entities.FactoryDivision.Site,
                _ => ASL.Abstract.Entities.FactoryDivision.Prodplace
            };

        /// <summary>
        /// The three order statistics getters differ only in the requested fields and the cache
        /// field; all use aslFilter. Because of ??=, a later call returns the first non-null result
        /// even when it passes a different timeUnitCoeff.
        /// </summary>
        public List<OrderStat> GetBaseOrdersStatisticsList(int timeUnitCoeff)
        {
            return baseOrdersStatisticsList ??=
                aslData.Get(() =>
                        new OrderStatisticsClient(this.aslUrl, aslFilter, MAX_AGE_SECS,
                            new List<OrderStatisticsField> {OrderStatisticsField.BaseOrders}))
                    .Map(timeUnitCoeff);
        }

        public List<OrderStat> GetOrdersStatisticsList(int timeUnitCoeff)
        {
            return ordersStatisticsList ??=
                aslData.Get(() =>
                        new OrderStatisticsClient(this.aslUrl, aslFilter, MAX_AGE_SECS,
                            new List<OrderStatisticsField> {
                        OrderStatisticsField.TotalReducedProducedAmount,
                        OrderStatisticsField.TotalReducedCapacityAmount,
                        OrderStatisticsField.TotalReducedPlannedTime,
                        OrderStatisticsField.TotalReducedAvailableTime,
                        OrderStatisticsField.DoneOrders,
                        OrderStatisticsField.DoneOpenedOrders
                            }))
                    .Map(timeUnitCoeff);
        }

        public List<OrderStat> GetOrdersStatisticsOee(int timeUnitCoeff)
        {
            return ordersStatisticsOEE ??=
                aslData.Get(() =>
                        new OrderStatisticsClient(this.aslUrl, aslFilter, MAX_AGE_SECS,
                            new List<OrderStatisticsField> {
                        OrderStatisticsField.Availability,
                        OrderStatisticsField.AvailableTime,
                        OrderStatisticsField.PlannedTime,
                        OrderStatisticsField.DownTime,
                        OrderStatisticsField.StopTime,
                        OrderStatisticsField.NonScheduledStopTime,
                        OrderStatisticsField.ProducedAmount,
                        OrderStatisticsField.ConfirmedScrapAmount,
                        OrderStatisticsField.PerformanceRate,
                        OrderStatisticsField.ScheduleEfficiency,
                        OrderStatisticsField.Performance,
                        OrderStatisticsField.Quality,
                        OrderStatisticsField.PerformanceHistoric,
                        OrderStatisticsField.QualityHistoric,
                        OrderStatisticsField.AvailabilityHistoric,
                        OrderStatisticsField.AvailabilityLoss,
                        OrderStatisticsField.PerformanceLoss,
                        OrderStatisticsField.TotalReducedProducedAmount,
                        OrderStatisticsField.TotalReducedCapacityAmount,
                        OrderStatisticsField.TotalReducedPlannedTime,
                        OrderStatisticsField.TotalReducedAvailableTime,
                        OrderStatisticsField.QualityLoss
                            }))
                    .Map(timeUnitCoeff);
        }

        /// <summary>
        /// Fills the passed dictionary in place and returns it, so the callers' fields accumulate
        /// results across calls. Example: ids 1, 2 and 3 with 2 already cached cause requests for 1
        /// and 3 only, each with the filter dateFilterGetter builds for that id.
        /// </summary>
        public Dictionary<int, List<OrderStat>> GetOrdersStatisticsOeeByMachine(List<int> machineIds,
            Dictionary<int, List<OrderStat>> cache,
            Func<int, DataFilter> dateFilterGetter,
            int timeUnitCoeff)
        {
            machineIds.ForEach(machineId =>
            {
                if (cache.ContainsKey(machineId))
                {
                    return;
                }

                var list = aslData.Get(() =>
                        new OrderStatisticsClient(this.aslUrl, dateFilterGetter(machineId), MAX_AGE_SECS,
                            new List<OrderStatisticsField> {
                        OrderStatisticsField.Availability,
                        OrderStatisticsField.AvailableTime,
                        OrderStatisticsField.PlannedTime,
                        OrderStatisticsField.DownTime,
                        OrderStatisticsField.StopTime,
                        OrderStatisticsField.NonScheduledStopTime,
                        OrderStatisticsField.ProducedAmount,
                        OrderStatisticsField.ConfirmedScrapAmount,
                        OrderStatisticsField.PerformanceRate,
                        OrderStatisticsField.ScheduleEfficiency,
                        OrderStatisticsField.Performance,
                        OrderStatisticsField.Quality,
                        OrderStatisticsField.PerformanceHistoric,
                        OrderStatisticsField.QualityHistoric,
                        OrderStatisticsField.AvailabilityHistoric,
                        OrderStatisticsField.AvailabilityLoss,
                        OrderStatisticsField.PerformanceLoss,
                        OrderStatisticsField.TotalReducedProducedAmount,
                        OrderStatisticsField.TotalReducedCapacityAmount,
                        OrderStatisticsField.TotalReducedPlannedTime,
                        OrderStatisticsField.TotalReducedAvailableTime,
                        OrderStatisticsField.QualityLoss
                            }))
                    .Map(timeUnitCoeff);
                // A null result is not stored, leaving the id absent so the next call requests it
                // again.
                if (list != null)
                {
                    cache[machineId] = list;
                }
            });
            return cache;
        }

        /// <summary>
        /// Each prodplace gets the full selection filter with its own id as the prodplace entry.
        /// </summary>
        public Dictionary<int, List<OrderStat>> GetOrdersStatisticsOeeByPp(int timeUnitCoeff)
        {
            return GetOrdersStatisticsOeeByMachine(this.prodplaceIds, this.ordersStatisticsOEEByPp,
                ppId => GetSelectionFilter(prodPlaceId: ppId.ToString()),
                timeUnitCoeff);
        }

        /// <summary>
        /// Each operator station goes in through the osId override; the prodplace entry computed
        /// from the selection stays in that filter.
        /// </summary>
        public Dictionary<int, List<OrderStat>> GetOrdersStatisticsOeeByOs(int timeUnitCoeff)
        {
            return GetOrdersStatisticsOeeByMachine(this.operatorStationIds, this.ordersStatisticsOEEByOs,
                osId => GetSelectionFilter(osId: osId.ToString()),
                timeUnitCoeff);
        }

        public List<PeriodicData<OrderHistoryStat>> GetOrdersDailyData()
        {
            // Fixed 24-hour periods from the configured day start. Each end is cut back one second
            // unless it equals the selection end, so adjacent days do not share a boundary: 06:00
            // to 06:00 the next day becomes 06:00 to 05:59:59. Results are sorted by start, and a
            // null fetch leaves the field null.
            return ordersDailyData ??=
                aslData.Get(() =>
                        new OrderHistoryStatisticsClient(this.aslUrl, aslFilter,
                ASL.Abstract.Entities.TimeSpan.FromHours(24),
                            new List<OrderStatisticsField>
                            {
                        OrderStatisticsField.OpenedOrders,
                        OrderStatisticsField.ProducedAmount
                            }, this.GetStartTimeForPeriod(PeriodicSelectionType.Day),
                            MAX_AGE_SECS))?
                    .Select(order => new PeriodicData<OrderHistoryStat>(order.PeriodStartTime,
                        order.PeriodEndTime == selection.TimeSelection.SelectedTime.ToDate
                            ? order.PeriodEndTime
                            : order.PeriodEndTime.AddSeconds(-1),
                        periodNameGetter(PeriodicSelectionType.Day, order.PeriodStartTime, false), order.ProdPlace_Id, order.Map()))
                    .OrderBy(order => order.PeriodStart)
                    .ToList();
        }

        public List<PeriodicData<OrderHistoryStat>> GetOrdersPeriodicData(
            PeriodicSelectionType period = PeriodicSelectionType.NotSet)
        {
            if (ordersPeriodicData == null)
            {
                // Without a time-period division and without an explicit period, a new empty list
                // is returned and nothing is cached.
                if (!selection.Specification.HasTimePeriodDivision &&
                    period == PeriodicSelectionType.NotSet)
                {
                    return new List<PeriodicData<OrderHistoryStat>>();
                }

                // An explicit period overrides the selection's periodic type. Once the field is
                // filled, later calls return it whatever period they pass.
                var periodicInterval = period == PeriodicSelectionType.NotSet
                    ? selection.TimeSelection.PeriodicSelection
                    : period;

                // Same trimming, labelling and sorting as the daily orders, but grouped with
                // CreateAslPeriodGrouping for the chosen interval.
                ordersPeriodicData =
                    aslData.Get(() =>
                            new OrderHistoryStatisticsClient(this.aslUrl, aslFilter,
                CreateAslPeriodGrouping(periodicInterval),
                                new List<OrderStatisticsField>
                                {
                        OrderStatisticsField.TotalReducedPlannedTime,
                        OrderStatisticsField.ProducedAmount
                                }, MAX_AGE_SECS))?
                        .Select(order => new PeriodicData<OrderHistoryStat>(order.PeriodStartTime,
                            order.PeriodEndTime == selection.TimeSelection.SelectedTime.ToDate
                                ? order.PeriodEndTime
                                : order.PeriodEndTime.AddSeconds(-1),
                            periodNameGetter(periodicInterval, order.PeriodStartTime, false),
                            order.ProdPlace_Id, order.Map()))
                        .OrderBy(order => order.PeriodStart)
                        .ToList();
            }

            return ordersPeriodicData;
        }

        /// <summary>
        /// Order list for all prodplaces from InitialSetMachineIds; the time range and the other
        /// selection dimensions are not sent.
        /// </summary>
        public List<OrderSimple> GetOrders()
        {
            return ordersList ??=
                aslData.Get(() =>
                        new OrderInfoClient(this.aslUrl, this.prodplacesStr, MAX_AGE_SECS))?.Map();
        }

        /// <summary>
        /// machineType only matters on the call that fills the field; once it is set, any
        /// machineType gets the stored list.
        /// </summary>
        public List<Oee> GetOee(EntityType machineType = EntityType.Prodplace)
        {
            return oee ??=
                aslData.Get(() =>
                        new ASL.Client.Oee.FactoryDivisionOeeClient(this.aslUrl, this.aslFilter,
                            EntityTypeToFactoryDivision(machineType), MAX_AGE_SECS))
                    .Map();
        }

        /// <summary>
        /// Requests OEE for the given filter when the passed list is null or empty and returns the
        /// passed list otherwise.
        /// </summary>
        List<Oee> GetCachedHistoricalOee(List<Oee> cache, DataFilter filter)
        {
            if (cache == null || cache.Any() == false)
            {
                return cache = aslData.Get(() =>
                        new OEEClient(this.aslUrl, filter, MAX_AGE_SECS, false))
                    .Map();
            }

            return cache;
        }

        /// <summary>
        /// The four historical OEE getters differ only in the list and the window filter they pass,
        /// all of which SetSelectionFilters prepares.
        /// </summary>
        public List<Oee> GetOEELast4Weeks4WeeksAgo()
        {
            return GetCachedHistoricalOee(this.last4Weeks4WeeksAgoOee, this.aslLast4Weeks4WeeksAgoFilter);
        }

        public List<Oee> GetOEEPrevWeek()
        {
            return GetCachedHistoricalOee(this.prevWeekOee, this.aslPrevWeekFilter);
        }

        public List<Oee> GetOEELast6Months()
        {
            return GetCachedHistoricalOee(this.last6MonthsOee, this.aslLast6MonthsFilter);
        }

        public List<Oee> GetOEELast12Months()
        {
            return GetCachedHistoricalOee(this.last12MonthsOee, this.aslLast12MonthsFilter);
        }

        /// <summary>
        /// Weekly OEE for the three weeks starting four weeks back, with ends trimmed by one second
        /// like the other periodic getters; requested again while the stored list is empty.
        /// </summary>
        public List<PeriodicData<Oee>> GetOeePeriodic3Weeks4WeeksAgoDataByWeek()
        {
            if (this.oeePeriodic3Weeks4WeeksAgoDataByWeek == null ||
                this.oeePeriodic3Weeks4WeeksAgoDataByWeek.Any() == false)
            {
                this.oeePeriodic3Weeks4WeeksAgoDataByWeek =
                    this.aslData.Get(() =>
                            new OeeHistoryDetailedClient(this.aslUrl, this.aslLast3Weeks4WeeksAgoFilter,
                                CreateAslPeriodGrouping(PeriodicSelectionType.Week),
                                MAX_AGE_SECS))?
                        .Select(oee => new PeriodicData<Oee>(oee.PeriodStart,
                            oee.PeriodEnd == this.selection.TimeSelection.SelectedTime.ToDate
                                ? oee.PeriodEnd
                                : oee.PeriodEnd.AddSeconds(-1),
                            this.periodNameGetter(PeriodicSelectionType.Week, oee.PeriodStart, false), oee.ProdPlace_Id,
                            oee.Map()))
                        .OrderBy(oee => oee.PeriodStart)
                        .ToList();
            }

            return this.oeePeriodic3Weeks4WeeksAgoDataByWeek;
        }

        /// <summary>
        /// Monthly OEE for one prodplace over the twelve-month window. Nothing is cached, so each
        /// call requests again.
        /// </summary>
        public List<PeriodicData<Oee>> GetOeePeriodic12MonthsDataByMonth(int ppId)
        {
            return this.aslData.Get(() =>
                        new OeeHistoryDetailedClient(this.aslUrl,
                this.GetSelectionFilter(this.date12MonthsStart, this.date12MonthsEnd, ppId.ToString()),
                            this.CreateAslPeriodGrouping(PeriodicSelectionType.Month),
                            MAX_AGE_SECS))?
                    .Select(oee => new PeriodicData<Oee>(oee.PeriodStart,
                        oee.PeriodEnd == this.selection.TimeSelection.SelectedTime.ToDate
                            ? oee.PeriodEnd
                            : oee.PeriodEnd.AddSeconds(-1),
                        this.periodNameGetter(PeriodicSelectionType.Month, oee.PeriodStart, true), oee.ProdPlace_Id,
                        oee.Map()))
                    .OrderBy(oee => oee.PeriodStart)
                    .ToList();
        }

        /// <summary>
        /// Returns an empty list when the specification has no time-period division; otherwise OEE
        /// history grouped by the selection's periodic type, trimmed and sorted, and stored while
        /// non-empty.
        /// </summary>
        public List<PeriodicData<Oee>> GetOeePeriodicData()
        {
            if (this.selection.Specification.HasTimePeriodDivision)
            {
                if (this.oeePeriodicData == null || this.oeePeriodicData.Any() == false)
                {
                    this.oeePeriodicData =
                        this.aslData.Get(() =>
                                new OeeHistoryDetailedClient(this.aslUrl, this.aslFilter,
                                    CreateAslPeriodGrouping(this.selection.TimeSelection.PeriodicSelection),
                                    MAX_AGE_SECS))
                            ?.Select(oee => new PeriodicData<Oee>(oee.PeriodStart,
                                oee.PeriodEnd == this.selection.TimeSelection.SelectedTime.ToDate
                                    ? oee.PeriodEnd
                                    : oee.PeriodEnd.AddSeconds(-1),
                                this.periodNameGetter(
                                    this.selection.TimeSelection.PeriodicSelection,
                                    oee.PeriodStart, false), oee.ProdPlace_Id, oee.Map()))
                            .OrderBy(oee => oee.PeriodStart)
                            .ToList();
                }

                return this.oeePeriodicData;
            }

            return new List<PeriodicData<Oee>>();
        }

        public Lookup<DateTime, Tuple<string, Oee>> GetOeeGroupedByPeriods(PeriodicSelectionType type)
        {
            if (this.selection.Specification.HasTimePeriodDivision)
            {
                // The type argument matters only when the stored lookup is null or empty; after
                // that, the stored lookup comes back for any type.
                if (this.oeeGroupedByPeriods == null || this.oeeGroupedByPeriods.Any() == false)
                {
                    // Groups the mapped OEE rows by period start, pairing each with its label;
                    // period ends are not used here.
                    return this.oeeGroupedByPeriods =
                        this.aslData.Get(() =>
                                new OeeHistoryDetailedClient(this.aslUrl, this.aslFilter,
                                    CreateAslPeriodGrouping(type), MAX_AGE_SECS))
                            ?.ToLookup(oee => oee.PeriodStart,
                                oee => Tuple.Create(this.periodNameGetter(type, oee.PeriodStart, false), oee.Map()))
                        as Lookup<DateTime, Tuple<string, Oee>>;
                }

                return this.oeeGroupedByPeriods;
            }

            // Returns null, not an empty lookup, when there is no time-period division.
            return null;
        }

        /// <summary>
        /// Requests real production time per division kind for the given filter when the passed
        /// list is null or empty and returns the passed list otherwise; the four public wrappers
        /// differ only in list and window.
        /// </summary>
        List<RealProductionTime> GetCachedRealProductionTime(List<RealProductionTime> cache, DataFilter filter, EntityType machineType = EntityType.Prodplace)
        {
            if (cache == null || cache.Any() == false)
            {
                return cache = this.aslData.Get(() =>
                        new FactoryDivisionProductionTimeClient(this.aslUrl,
                    filter, this.EntityTypeToFactoryDivision(machineType), MAX_AGE_SECS))
                    .Map();
            }
            return cache;
        }

        public List<RealProductionTime> GetRealProductionTime(EntityType machineType = EntityType.Prodplace)
        {
            return GetCachedRealProductionTime(this.realProductionTimeList, this.aslFilter, machineType);
        }

        public List<RealProductionTime> GetRealProductionTimeLast12Months(EntityType machineType = EntityType.Prodplace)
        {
            return GetCachedRealProductionTime(this.realProductionTimeLast12MonthsList, this.aslLast12MonthsFilter, machineType);
        }

        public List<RealProductionTime> GetRealProductionTimeLast4Weeks4WeeksAgo(EntityType machineType = EntityType.Prodplace)
        {
            return GetCachedRealProductionTime(this.realProductionTimeLast4Weeks4WeeksAgoList, this.aslLast4Weeks4WeeksAgoFilter, machineType);
        }

        public List<RealProductionTime> GetRealProductionTimePrevWeek(EntityType machineType = EntityType.Prodplace)
        {
            return GetCachedRealProductionTime(this.realProductionTimePrevWeekList, this.aslPrevWeekFilter, machineType);
        }

        /// <summary>
        /// Follows GetOeePeriodicData: empty list without a time-period division, otherwise history
        /// grouped by the selection's periodic type, ends trimmed except at the selection end,
        /// sorted by start.
        /// </summary>
        public List<PeriodicData<RealProductionTime>> GetProductionTimePeriodicData()
        {
            if (this.selection.Specification.HasTimePeriodDivision)
            {
                if (this.productionTimePeriodicData == null || this.productionTimePeriodicData.Any() == false)
                {
                    this.productionTimePeriodicData =
                        this.aslData.Get(() =>
                                new ProductionTimeHistoryClient(this.aslUrl, this.aslFilter,
                                    CreateAslPeriodGrouping(this.selection.TimeSelection.PeriodicSelection),
                                    MAX_AGE_SECS))?
                            .Select(pth => new PeriodicData<RealProductionTime>(pth.PeriodStart,
                                pth.PeriodEnd == this.selection.TimeSelection.SelectedTime.ToDate
                                    ? pth.PeriodEnd
                                    : pth.PeriodEnd.AddSeconds(-1),
                                this.periodNameGetter(
                                    this.selection.TimeSelection.PeriodicSelection,
                                    pth.PeriodStart, false), pth.ProdPlace_Id, pth.Map()))
                            .OrderBy(pth => pth.PeriodStart)
                            .ToList();
                }

                return this.productionTimePeriodicData;
            }

            return new List<PeriodicData<RealProductionTime>>();
        }

        /// <summary>
        /// Refetched while the stored list is empty; a non-empty list is returned for any later
        /// machineType.
        /// </summary>
        public List<MeanTime> GetMeanTimes(EntityType machineType = EntityType.Prodplace)
        {
            if (this.meanTimes == null || this.meanTimes.Any() == false)
            {
                return this.meanTimes =
                    this.aslData.Get(() =>
                            new FactoryDivisionMeanTimeClient(this.aslUrl, this.aslFilter,
                                this.EntityTypeToFactoryDivision(machineType), MAX_AGE_SECS))
                        .Map();
            }

            return this.meanTimes;
        }

        public List<ScrapStatistics> GetScrapInfo()
        {
            if (this.scrapInfo == null || this.scrapInfo.Any() == false)
            {
                return this.scrapInfo =
                    this.aslData.Get(() =>
                            new ScrapStatisticsClient(this.aslUrl, this.aslFilter, MAX_AGE_SECS))
                        .Map();
            }

            return this.scrapInfo;
        }

        public Dictionary<int, List<ScrapStatistics>> GetScrapInfoByPpOrOs()
        {
            // Operator stations are used only when there are no prodplace ids and at least one
            // station. Both kinds go into the same dictionary by id, so switching between the
            // modes across calls would mix keys of both kinds.
            var useOsSelection = !this.prodplaceIds.Any() && this.operatorStationIds.Any();
            (useOsSelection ? this.operatorStationIds : this.prodplaceIds).ForEach(machineId =>
            {
                if (this.scrapInfoByPpOrOs.ContainsKey(machineId))
                {
                    return;
                }

                // Each missing id gets a filter narrowed through the matching override; null
                // results are not stored and are retried on the next call.
                var list =
                    this.aslData.Get(() =>
                            new ScrapStatisticsClient(this.aslUrl,
                                useOsSelection ? this.GetSelectionFilter(osId: machineId.ToString()) : GetSelectionFilter(prodPlaceId: machineId.ToString()), MAX_AGE_SECS))
                        .Map();

                if (list != null)
                {
                    this.scrapInfoByPpOrOs[machineId] = list;
                }
            });
            return this.scrapInfoByPpOrOs;
        }

        public List<ScrapByArticle> GetScrapsByArticles()
        {
            if (this.scrapsByArticles == null || this.scrapsByArticles.Any() == false)
            {
                return this.scrapsByArticles =
                    this.aslData.Get(() =>
                            new ScrapByArticlesClient(this.aslUrl, this.aslFilter, MAX_AGE_SECS)).Map();
            }

            return this.scrapsByArticles;
        }

        public Speed GetGroupedSpeed()
        {
            // Takes the first speed record, or null when the result is null or empty, and maps it;
            // ??= keeps the mapped value only when it is not null.
            return this.groupedSpeed ??= (this.aslData.Get(() =>
                    new SpeedWithGoalClient(this.aslUrl, this.aslFilter, MAX_AGE_SECS,
                        true))
                ?.FirstOrDefault())
                .Map();
        }

        /// <summary>
        /// Same pattern as the other periodic getters, for speed with goal history.
        /// </summary>
        public List<PeriodicData<Speed>> GetSpeedPeriodicData()
        {
            if (this.selection.Specification.HasTimePeriodDivision)
            {
                if (this.speedPeriodicData == null || this.speedPeriodicData.Any() == false)
                {
                    this.speedPeriodicData =
                        this.aslData.Get(() =>
                                new SpeedWithGoalHistoryClient(this.aslUrl, this.aslFilter,
                                    CreateAslPeriodGrouping(this.selection.TimeSelection.PeriodicSelection),
                                    MAX_AGE_SECS))?
                            .Select(s => new PeriodicData<Speed>(s.PeriodStart,
                                s.PeriodEnd == this.selection.TimeSelection.SelectedTime.ToDate
                                    ? s.PeriodEnd
                                    : s.PeriodEnd.AddSeconds(-1),
                                this.periodNameGetter(this.selection.TimeSelection.PeriodicSelection, s.PeriodStart,
                                    false), s.ProdPlace_Id, s.Map()))
                            .OrderBy(s => s.PeriodStart)
                            .ToList();
                }

                return this.speedPeriodicData;
            }

            return new List<PeriodicData<Speed>>();
        }

        public List<Speed> GetSpeeds(EntityType machineType = EntityType.Prodplace)
        {
            if (this.speeds == null || this.speeds.Any() == false)
            {
                return this.speeds =
                    this.aslData.Get(() =>
                            new FactoryDivisionSpeedWithGoalClient(this.aslUrl, this.aslFilter,
                                this.EntityTypeToFactoryDivision(machineType), MAX_AGE_SECS))
                        .Map();
            }

            return this.speeds;
        }

        /// <summary>
        /// Requests changeover times per division kind for the given filter when the passed list is
        /// null or empty and returns the passed list otherwise.
        /// </summary>
        List<ChangeOverTime> GetChangeOverTimes(List<ChangeOverTime> cache, DataFilter filter, EntityType machineType = EntityType.Prodplace)
        {
            if (cache == null || cache.Any() == false)
            {
                return cache = this.aslData.Get(() =>
                        new FactoryDivisionChangeOverTimeClient(this.aslUrl,
                        filter, this.EntityTypeToFactoryDivision(machineType), MAX_AGE_SECS))
                        .Map();
            }

            return cache;
        }

        public List<ChangeOverTime> GetChangeOverTimes(EntityType machineType = EntityType.Prodplace)
        {
            return GetChangeOverTimes(this.changeOverTimes, this.aslFilter, machineType);
        }

        public List<ChangeOverTime> GetChangeOverTimesLast12Months(EntityType machineType = EntityType.Prodplace)
        {
            return GetChangeOverTimes(this.changeOverTimesLast12Months, this.aslLast12MonthsFilter, machineType);
        }

        public List<ChangeOverTime> GetChangeOverTimesLast4Weeks4WeeksAgo(EntityType machineType = EntityType.Prodplace)
        {
            return GetChangeOverTimes(this.changeOverTimesLast4Weeks4WeeksAgo, this.aslLast4Weeks4WeeksAgoFilter, machineType);
        }

        public List<ChangeOverTime> GetChangeOverTimesPrevWeek(EntityType machineType = EntityType.Prodplace)
        {
            return GetChangeOverTimes(this.changeOverTimesPrevWeek, this.aslPrevWeekFilter, machineType);
        }

        /// <summary>
        /// Requests the downtime types with the most downtime for the filter and division kind,
        /// passing an occasion filter built from true and the selection's DtoWithNotesOnly.
        /// </summary>
        public List<DowntimeTypeStat> GetCachedDowntimeTypes(List<DowntimeTypeStat> cache, DataFilter fiter,
            EntityType machineType = EntityType.Prodplace)
        {
            if (cache == null || cache.Any() == false)
            {
                var list = this.aslData.Get(() =>
                        new ASL.Client.DtoType.FactoryDivisionDtTypesWithMostDtTimesClient(
                            this.aslUrl, fiter,
                            new DTTypesWithMostDTTimesClient.DowntimeOccasionFilter(true,
                                this.selection.DtoWithNotesOnly),
                            this.EntityTypeToFactoryDivision(machineType),
                            null,
                            MAX_AGE_SECS));

                // Only entries with DowntimeTime above zero are mapped; a null provider result
                // gives Map a null sequence.
                return cache = (list?.Where(d => d.DowntimeTime > 0)).Map();
            }

            return cache;
        }

        public List<DowntimeTypeStat> GetDowntimeTypes(EntityType machineType = EntityType.Prodplace)
        {
            return GetCachedDowntimeTypes(this.downtimeTypes, this.aslFilter, machineType);
        }

        /// <summary>
        /// Builds DTTypesWithMostDTTimesClient directly over an AslService for each
        /// prodplace-narrowed filter. Unlike GetCachedDowntimeTypes, it keeps entries with zero
        /// downtime.
        /// </summary>
        public Dictionary<int, List<DowntimeTypeStat>> GetDowntimeTypesByPp()
        {
            this.prodplaceIds.ForEach(ppId =>
            {
                if (this.downtimeTypesByPp.ContainsKey(ppId))
                {
                    return;
                }

                var list = aslData.Get(() =>
                        new DTTypesWithMostDTTimesClient(new AslService(this.aslUrl, MAX_AGE_SECS),
                            this.GetSelectionFilter(prodPlaceId: ppId.ToString()),
                            new DTTypesWithMostDTTimesClient.DowntimeOccasionFilter(true, this.selection.DtoWithNotesOnly)))
                    .Map();

                if (list != null)
                {
                    this.downtimeTypesByPp[ppId] = list;
                }
            });
            return this.downtimeTypesByPp;
        }

        /// <summary>
        /// Returns the dictionary only when it holds an entry for every prodplace id, first
        /// fetching the missing ones once; otherwise null. Counting is enough because the
        /// dictionary is only filled with ids taken from prodplaceIds.
        /// </summary>
        public Dictionary<int, List<DowntimeTypeStat>> GetCompleteDowntimeTypesByPp()
        {
            if (this.prodplaceIds.Count != this.downtimeTypesByPp.Count)
            {
                this.GetDowntimeTypesByPp();
                if (this.prodplaceIds.Count != this.downtimeTypesByPp.Count)
                {
                    return null;
                }
            }

            return this.downtimeTypesByPp;
        }

        public List<DowntimeTypeStat> GetDowntimeTypesLast12Months(EntityType machineType = EntityType.Prodplace)
        {
            return GetCachedDowntimeTypes(this.downtimeTypesLast12Months, this.aslLast12MonthsFilter, machineType);
        }

        public List<DowntimeTypeStat> GetDowntimeTypesLast4Weeks4WeeksAgo(EntityType machineType = EntityType.Prodplace)
        {
            return GetCachedDowntimeTypes(this.downtimeTypesLast4Weeks4WeeksAgo, this.aslLast4Weeks4WeeksAgoFilter, machineType);
        }

        public List<DowntimeTypeStat> GetDowntimeTypesPrevWeek(EntityType machineType = EntityType.Prodplace)
        {
            return GetCachedDowntimeTypes(this.downtimeTypesPrevWeek, this.aslPrevWeekFilter, machineType);
        }

        /// <summary>
        /// Requested again while the stored list is empty, which includes the case where the notes
        /// filter removed every entry.
        /// </summary>
        public List<DowntimeStatistics> GetDowntimeStatistics()
        {
            if (this.downtimeStatistics == null || this.downtimeStatistics.Any() == false)
            {
                var list = this.aslData.Get(() =>
                    new DowntimeStatisticsClient(this.aslUrl, this.aslFilter, MAX_AGE_SECS, null));

                // With DtoWithNotesOnly set, only occasions with notes or improvements text are
                // kept; otherwise every mapped entry is kept.
                return this.downtimeStatistics = list
                        .Map()?
                        .Where(d => this.selection.DtoWithNotesOnly == false || (string.IsNullOrEmpty(d.Notes) == false || string.IsNullOrEmpty(d.Improvements) == false)).ToList();
            }

            return downtimeStatistics;
        }

        public Dictionary<int, List<DowntimeStatistics>> GetDowntimeStatisticsByPp()
        {
            this.prodplaceIds.ForEach(ppId =>
            {
                // Statistics are stored unfiltered when fetched.
                if (this.downtimeStatisticsByPP.ContainsKey(ppId) == false)
                {
                    DataFilter ppFilter = this.GetSelectionFilter(prodPlaceId: ppId.ToString());

                    var list = aslData.Get(() =>
                            new DowntimeStatisticsClient(this.aslUrl, ppFilter, MAX_AGE_SECS, null))
                        .Map();

                    if (list != null)
                    {
                        this.downtimeStatisticsByPP[ppId] = list;
                    }
                }

                // The notes filter runs on every call over each present entry, including ones
                // stored earlier; applying it again leaves the list the same.
                if (this.selection.DtoWithNotesOnly && this.downtimeStatisticsByPP.ContainsKey(ppId))
                {
                    this.downtimeStatisticsByPP[ppId] = this.downtimeStatisticsByPP[ppId]?
                        .Where(d => string.IsNullOrEmpty(d.Notes) == false || string.IsNullOrEmpty(d.Improvements) == false)
                        .ToList();
                }
            });
            return this.downtimeStatisticsByPP;
        }

        /// <summary>
        /// Returns null unless every prodplace has an entry after one round of fetching the missing
        /// ones, as in GetCompleteDowntimeTypesByPp.
        /// </summary>
        public Dictionary<int, List<DowntimeStatistics>> GetCompleteDowntimeStatisticsByPp()
        {
            if (this.prodplaceIds.Count != this.downtimeStatisticsByPP.Count)
            {
                this.GetDowntimeStatisticsByPp();
                if (this.prodplaceIds.Count != this.downtimeStatisticsByPP.Count)
                {
                    return null;
                }
            }

            return this.downtimeStatisticsByPP;
        }

        /// <summary>
        /// Only a null value triggers a new request, so an empty lookup stays stored.
        /// </summary>
        private Lookup<DateTime, DowntimeTypeStat> dtTypesGroupedByPeriods { get; set; }
        /// <summary>
        /// Returns null without a time-period division. The type argument only matters on the
        /// fetching call; later calls get the stored lookup for any type.
        /// </summary>
        public Lookup<DateTime, DowntimeTypeStat> GetDTTypesGroupedByPeriods(PeriodicSelectionType type)
        {
            if (this.selection.Specification.HasTimePeriodDivision == false)
            {
                return null;
            }

            if (this.dtTypesGroupedByPeriods == null)
            {
                var list = this.aslData.Get(() =>
                    new DtTypesWithMostDtTimesHistoryClient(this.aslUrl, this.aslFilter,
                        this.CreateAslPeriodGrouping(type),
                        MAX_AGE_SECS));
                // Flattens each prodplace's history into (period start, prodplace id, type)
                // triples, groups them by period start and maps each type with its prodplace id.
                return this.dtTypesGroupedByPeriods = list?
                        .SelectMany(hist => hist.History.SelectMany(dtts => dtts.DtTypes.Select(dtt =>
                            Tuple.Create(dtts.StartTime, hist.ProdPlace_Id, dtt))))
                        .ToLookup(tuple => tuple.Item1,
                            tuple => DowntimeTypeStatMapper.Map(tuple.Item2, tuple.Item3))
                    as Lookup<DateTime, DowntimeTypeStat>;
            }

            return this.dtTypesGroupedByPeriods;
        }

        /// <summary>
        /// Downtime types over the six-month window, requested again while the stored list is
        /// empty.
        /// </summary>
        public List<DowntimeTypeStat> GetDttsLast6Months()
        {
            if (this.dttsLast6Months == null || this.dttsLast6Months.Any() == false)
            {
                return this.dttsLast6Months =
                    this.aslData.Get(() =>
                            new DTTypesWithMostDTTimesClient(this.aslUrl, this.aslLast6MonthsFilter,
                                MAX_AGE_SECS, false, false))
                        .Map();
            }
            return this.dttsLast6Months;
        }

        /// <summary>
        /// Returns a new empty list without a time-period division.
        /// </summary>
        public List<PeriodicData<List<DowntimeTypeStat>>> GetDTTypesPeriodicData()
        {
            if (this.selection.Specification.HasTimePeriodDivision == false)
            {
                return new List<PeriodicData<List<DowntimeTypeStat>>>();
            }

            if (this.dtTypesPeriodicData == null)
            {
                // One entry per prodplace and period. Period ends are taken as returned, without
                // the one-second trim, and the list is not sorted; a non-null result is kept even
                // if empty.
                this.dtTypesPeriodicData = this.aslData.Get(() =>
                        new DtTypesWithMostDtTimesHistoryClient(this.aslUrl, this.aslFilter,
                            this.CreateAslPeriodGrouping(this.selection.TimeSelection.PeriodicSelection),
                            MAX_AGE_SECS))?
                        .SelectMany(hist => hist.History.Select(dtts => new PeriodicData<List<DowntimeTypeStat>>(
                            dtts.StartTime,
                            dtts.EndTime,
                            this.periodNameGetter(this.selection.TimeSelection.PeriodicSelection, dtts.StartTime, false),
                            hist.ProdPlace_Id,
                            dtts.DtTypes.Select(dtt => DowntimeTypeStatMapper.Map(hist.ProdPlace_Id, dtt)).ToList())))
                        .ToList();
            }

            return this.dtTypesPeriodicData;
        }

        string GetFixedDowntimeTypeGroupColors(ASL.Services.Services.DowntimeTypeGroup.DowntimeTypeGroupDTO group)
        {
            // A non-null group with id zero or above gets the colour from
            // DowntimeTypeGroup.GetReversedColorString; a negative id keeps its colour, and a null
            // group gives null.
            return group != null && group.DTTypeGroup_Id >= 0
                ? DowntimeTypeGroup.GetReversedColorString(group.Color)
                : group?.Color;
        }

        public List<DowntimeTypeGroup> GetDowntimeGroups()
        {
            if (this.downtimeTypeGroupList == null || this.downtimeTypeGroupList.Any() == false)
            {
                var list = this.aslData.Get(() =>
                    new ASL.Client.DTTypeGroupClient("0", this.aslUrl, MAX_AGE_SECS));

                // Maps each group with its names, loss types and the colour from
                // GetFixedDowntimeTypeGroupColors; a null provider result leaves the field null.
                return this.downtimeTypeGroupList = list?.Select(dtg => DowntimeTypeGroupMapper.Map(dtg.DTTypeGroup_Id, dtg.DTTypeGroupName,
                            dtg.DTTypeGroupNameLocalized,
                            GetFixedDowntimeTypeGroupColors(dtg), dtg.LossType, dtg.LossTypeLocalized))
                        .ToList();
            }

            return this.downtimeTypeGroupList;
        }

        /// <summary>
        /// Shortcut to GetDTTypesGroupedByPeriods with the selection's periodic type.
        /// </summary>
        public Lookup<DateTime, DowntimeTypeStat> GetDTTypesGroupedBySelectedPeriods()
        {
            return GetDTTypesGroupedByPeriods(this.selection.TimeSelection.PeriodicSelection);
        }

        /// <summary>
        /// Detailed downtime occasions for the division kind; machineType only takes effect on the
        /// fetching call.
        /// </summary>
        public List<DtoDetailed> GetDtos(EntityType machineType)
        {
            if (this.dtoList == null || this.dtoList.Any() == false)
            {
                return this.dtoList = this.aslData.Get(() =>
                    new DowntimeOccasionDetailedClient(this.aslUrl, this.aslFilter,
                        MAX_AGE_SECS, true, this.EntityTypeToFactoryDivision(machineType), 0)).Map();
            }
            return this.dtoList;
        }

        /// <summary>
        /// Passes the current local time to AlarmClient and stores the result without mapping; this
        /// client gets no max age.
        /// </summary>
        public List<Alarm> GetAlarmsByPP()
        {
            if (this.alarms == null || this.alarms.Any() == false)
            {
                return this.alarms = this.aslData.Get(() =>
                    new AlarmClient(this.aslUrl, this.aslFilter, DateTime.Now));
            }

            return this.alarms;
        }

        /// <summary>
        /// Requested again while empty.
        /// </summary>
        private List<ArticleStat> articleStatisticsData { get; set; }

        /// <summary>
        /// Uses GetSelectionFilter() at call time instead of aslFilter, so the filter reflects the
        /// id strings present when it runs.
        /// </summary>
        public List<ArticleStat> GetArticleStatisticsData()
        {
            if (this.articleStatisticsData == null || this.articleStatisticsData.Any() == false)
            {
                return this.articleStatisticsData =
                    this.aslData.Get(() =>
                            new ArticleStatisticsClient(this.aslUrl, this.GetSelectionFilter(),
                                MAX_AGE_SECS,
                                new List<OrderStatisticsField>
                                {
                        OrderStatisticsField.TotalReducedPlannedTime,
                        OrderStatisticsField.TotalReducedAvailableTime,
                        OrderStatisticsField.ArticleProducedAmount,
                        OrderStatisticsField.ArticlePerformanceHistoric
                                }))
                        .Map();
            }

            return this.articleStatisticsData;
        }

        public List<ProductChangeoverStat> GetProductChangeoverData()
        {
            if (this.productChangeoverData == null || this.productChangeoverData.Any() == false)
            {
                return this.productChangeoverData =
                    this.aslData.Get(() =>
                            new ASL.Client.Article.ProductChangeoverClient(this.aslUrl, this.aslFilter, MAX_AGE_SECS))
                        .Map();
            }

            return this.productChangeoverData;
        }

        /// <summary>
        /// One-day periods from the configured day start, trimmed and sorted like the daily orders;
        /// a non-null result is kept even when empty.
        /// </summary>
        public List<PeriodicData<ShiftStat>> GetShiftsDailyData()
        {
            if (this.shiftsDailyData == null)
            {
                this.shiftsDailyData =
                    aslData.Get(() => new ASL.Client.Shift.ShiftHistoryStatisticsClient(aslUrl, this.aslFilter,
                        System.TimeSpan.FromDays(1),
                            MAX_AGE_SECS, new List<OrderStatisticsField>
                            {
                        OrderStatisticsField.OpenedOrders,
                        OrderStatisticsField.ProducedAmount
                            }, this.GetStartTimeForPeriod(PeriodicSelectionType.Day)))?
                        .Select(shift => new PeriodicData<ShiftStat>(shift.PeriodStartTime,
                            shift.PeriodEndTime == selection.TimeSelection.SelectedTime.ToDate
                                ? shift.PeriodEndTime
                                : shift.PeriodEndTime.AddSeconds(-1),
                            periodNameGetter(PeriodicSelectionType.Day, shift.PeriodStartTime, false), shift.ProdPlace_Id,
                            shift.Map()))
                        .OrderBy(shift => shift.PeriodStart)
                        .ToList();
            }

            return this.shiftsDailyData;
        }

        public List<PeriodicData<ShiftStat>> GetTeamsDailyData()
        {
            if (this.teamsDailyData == null)
            {
                // Same daily periods as the shift history, with ProdPlaceCount and the reduced
                // times also requested.
                this.teamsDailyData = aslData.Get(() => new ASL.Client.Statistics.History.TeamHistoryStatisticsClient(
                    aslUrl, this.aslFilter, System.TimeSpan.FromDays(1), MAX_AGE_SECS, new List<OrderStatisticsField>
                    {
                        OrderStatisticsField.OpenedOrders,
                        OrderStatisticsField.TotalReducedPlannedTime,
                        OrderStatisticsField.ProdPlaceCount,
                        OrderStatisticsField.TotalReducedAvailableTime,
                        OrderStatisticsField.ProducedAmount
                    }, this.GetStartTimeForPeriod(PeriodicSelectionType.Day), false))?
                    .Where(t => t.Team_Id != -1 || t.TotalProducedAmount > 0)
                    .Select(team => new PeriodicData<ShiftStat>(team.PeriodStartTime,
                        team.PeriodEndTime == selection.TimeSelection.SelectedTime.ToDate
                            ? team.PeriodEndTime
                            : team.PeriodEndTime.AddSeconds(-1),
                        periodNameGetter(PeriodicSelectionType.Day, team.PeriodStartTime, false),
                        team.ProdPlace_Id, team.Map()))
                    .OrderBy(team => team.PeriodStart)
                    .ToList();
            }

            return this.teamsDailyData;
        }

        /// <summary>
        /// Amounts mapped with the caller's unit; systemAmountUnit, like machineType, only affects
        /// the call that fills the field.
        /// </summary>
        public List<Amount> GetOeeAmounts(string systemAmountUnit, EntityType machineType = EntityType.Prodplace)
        {
            if (this.oeeAmounts == null || this.oeeAmounts.Any() == false)
            {
                return this.oeeAmounts =
                    this.aslData.Get(() => new FactoryDivisionAmountOeeWithGoalClient(
                                this.aslUrl, this.aslFilter,
                                this.EntityTypeToFactoryDivision(machineType), MAX_AGE_SECS))
                        .Map(systemAmountUnit);
            }

            return this.oeeAmounts;
        }

        public List<Amount> GetAmounts(string systemAmountUnit, EntityType machineType = EntityType.Prodplace)
        {
            if (this.amounts == null || this.amounts.Any() == false)
            {
                return this.amounts =
                    this.aslData.Get(() => new FactoryDivisionAmountWithGoalClient(
                                this.aslUrl, this.aslFilter,
                                this.EntityTypeToFactoryDivision(machineType), MAX_AGE_SECS))
                        .Map(systemAmountUnit);
            }

            return this.amounts;
        }

        /// <summary>
        /// Passes the selection's Signature and IsNoteWithoutPP to the client along with aslFilter.
        /// </summary>
        public List<LogBookNotes> GetLogBookNotesList()
        {
            if (this.logBookNotesList == null || this.logBookNotesList.Any() == false)
            {
                return this.logBookNotesList =
                    this.aslData.Get(() => new ASL.Client.LogBookNote.LogBookNoteStatusClient(
                                this.aslUrl, MAX_AGE_SECS, this.aslFilter,
                                this.selection.Signature, this.selection.IsNoteWithoutPP))
                        .Map(0);
            }

            return this.logBookNotesList;
        }

        /// <summary>
        /// Prodplace details for the ids from InitialSetMachineIds, sent without the time filter.
        /// </summary>
        public List<ProdPlace> GetProdplaceInfo()
        {
            if (this.prodPlaceInfo == null || this.prodPlaceInfo.Any() == false)
            {
                return this.prodPlaceInfo =
                    this.aslData.Get(() =>
                            new ProdPlaceClient(this.aslUrl, this.prodplacesStr, MAX_AGE_SECS)).Map();
            }

            return this.prodPlaceInfo;
        }

        /// <summary>
        /// Groups task history by prodplace, maps each group with its prodplace name and flattens
        /// the mapped groups into one list; requested again while the stored list is empty.
        /// </summary>
        public List<OT_Task> GetOperatorTaskEntities()
        {
            if (this.operatorTaskEntities == null || this.operatorTaskEntities.Any() == false)
            {
                return this.operatorTaskEntities =
                    this.aslData.Get(() => new ASL.Client.OperatorTask.TaskHistoryClient(this.aslUrl, this.aslFilter, MAX_AGE_SECS))?
                        .GroupBy(th => th.ProdPlace_Id, (prodplaceId, group) =>
                    {
                        // Needs factoryStructure from InitialSetMachineIds; the tree is searched
                        // from the sites through three levels of children, once per prodplace
                        // group.
                        var prodplaceName = this.factoryStructure.SelectMany(s => s.Children)
                        .SelectMany(d => d.Children)
                        .SelectMany(os => os.Children)
                        .FirstOrDefault(pp => pp.Id == prodplaceId).Name;
                        return OT_TaskMapper.Map(prodplaceName, group);
                    }).SelectMany(groups => groups).ToList();
            }

            return this.operatorTaskEntities;
        }
    }
}
