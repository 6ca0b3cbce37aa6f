/*
 * Builds the list of InfoBarEntity rows for the production places with active orders at the given
 * operator station groups. GetData first resolves those production place ids, then reloads period
 * keys for five periods in parallel, then fetches order info and place status to create one entity
 * per order. After that it starts throttled background requests for each metric service and copies
 * whatever data each service currently holds into the entities. Production place ids, period keys,
 * per-service data and the result list are instance state that persists between GetData calls.
 * Entities must exist before metrics are matched to them, and the period keys decide whether order
 * amounts, pace and week or shift OEE are applied.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ASL.Abstract;
using ASL.Abstract.Entities;
using ASL.Client;
using ASL.Services.Services.Amount;
using ASL.Services.Services.ChangeOver;
using ASL.Services.Services.OEE;
using ASL.Services.Services.OperatorStationInfo;
using ASL.Services.Services.OrderEndTime;
using ASL.Services.Services.OrderInfo;
using ASL.Services.Services.Pace;
using ASL.Services.Services.PeriodDates;
using ASL.Services.Services.Productivity;
using ASL.Services.Services.ProdPlaceStatus;
using ASL.Services.Services.Speed;
using ASL.Services.Services.TimeOverhead;
using NodaTime;
using BRATAFEN.BL.Common.Classes;
using BRATAFEN.BL.Common.Classes.Dependency;
using BRATAFEN.BL.Common.Extensions;
using Polly;
using TimeSpan = System.TimeSpan;

namespace ASLClient {
    public class InfoBarClient : BaseClient, IChildLifetimeInstance {
        /// <summary>
        /// One entry per AsyncService holding that service's last fetched data and its refresh
        /// state. FillAsyncServiceData creates entries lazily, and FillAsyncDataResults reads them.
        /// </summary>
        private readonly Dictionary<AsyncService, AsyncServiceData> asyncServicesData;
        /// <summary>
        /// Period key lists for the five periods created in the constructor. FillAsyncDataResults
        /// only checks whether a production place or period key appears here, to decide whether a
        /// metric applies.
        /// </summary>
        private readonly Dictionary<PeriodAsl, List<PeriodDatesDTO>> periodKeys;
        List<int> ppIds;
        /// <summary>
        /// The setter keeps prodplaceIds in step with the list, e.g. [3, 7, 12] becomes "3,7,12",
        /// so ids must always be assigned through this property and not through the field.
        /// </summary>
        List<int> PPIds {
            get {
                return ppIds;
            }
            set {
                ppIds = value;
                prodplaceIds = String.Join(",", PPIds);
            }
        }
        /// <summary>
        /// Comma-joined id filter passed to every backend client built in this class.
        /// </summary>
        string prodplaceIds;
        /// <summary>
        /// Entities returned by GetData. They are rebuilt on each call and replaced with an empty
        /// list when a lookup fails.
        /// </summary>
        List<InfoBarEntity> result;

        public InfoBarClient(AslUrl aslUrl) : base(aslUrl) {
            asyncServicesData = new Dictionary<AsyncService, AsyncServiceData>();
            periodKeys = new Dictionary<PeriodAsl, List<PeriodDatesDTO>> {
                {
                    PeriodAsl.today, new List<PeriodDatesDTO>()
                }, {
                    PeriodAsl.currentOrder, new List<PeriodDatesDTO>()
                }, {
                    PeriodAsl.last1H, new List<PeriodDatesDTO>()
                }, {
                    PeriodAsl.currentWeek, new List<PeriodDatesDTO>()
                }, {
                    PeriodAsl.currentShift, new List<PeriodDatesDTO>()
                }
            };
            // Assigning through the property also sets prodplaceIds to an empty string, so the
            // first requests never get a null filter.
            PPIds = new List<int>();
            result = new List<InfoBarEntity>();
        }

        /// <summary>
        /// The list is cleared synchronously before the request starts. If the request fails or
        /// returns null data, the key stays empty, and later lookups against it find no match. On
        /// success the list is replaced wholesale, not appended to.
        /// </summary>
        Task RefillPeriodData(PeriodAsl key, ASLPeriod period) {
            lock (periodKeys[key]) {
                periodKeys[key].Clear();
            }

            return Task.Factory.StartNew(() => {
                                             var periodKeysService = Retry.Get(new PeriodDatesClient(aslUrl,
                                                                                   new DataFilter(null, prodplaceIds),
                                                                                   period));
                                             if (!periodKeysService.ResponseInfo.IsSuccess || periodKeysService.Data == null) {
                                                 return;
                                             }
                                             lock (periodKeys[key]) {
                                                 periodKeys[key] = periodKeysService.Data;
                                             }
                                         });
        }

        /// <summary>
        /// The wait gives up after one second. Any refill still running keeps going and may replace
        /// its list later, so a slow period stays empty for the current GetData pass.
        /// </summary>
        void ForceRefreshPeriodData() {
            lock (periodKeys) {
                Task.WaitAll(new[] {
                                       //Каждый Task на выполнение = 1 секунда
                                       RefillPeriodData(PeriodAsl.today, ASLPeriod.day),
                                       RefillPeriodData(PeriodAsl.currentOrder, ASLPeriod.order),
                                       RefillPeriodData(PeriodAsl.last1H, ASLPeriod.hour),
                                       RefillPeriodData(PeriodAsl.currentWeek, ASLPeriod.week),
                                       RefillPeriodData(PeriodAsl.currentShift, ASLPeriod.shift)
                }, TimeSpan.FromSeconds(1));
            }
        }

        /// <summary>
        /// Получает и заполняет в result данные которые требуют дополнительных запросов к backend аля GetOrderInfoDetailed
        /// </summary>
        /// <param name="refreshInterval"></param>
        /// <param name="daysToLookHistoryDeep"></param>
        /// <param name="language"></param>
        bool UpdateCommonData(int refreshInterval, int daysToLookHistoryDeep, string language) {
            // Both requests are synchronous with retries. If either one fails or returns no rows,
            // result becomes an empty list and false is returned, which makes GetData return an
            // empty list.
            var orderInfosAsl = Retry.Get(new OrderInfoDetailedClient(aslUrl, prodplaceIds, refreshInterval), language);

            var prodplacesStatusesAsl = Retry.Get(new ProdPlaceStatusClient(aslUrl, prodplaceIds, false, refreshInterval), language);

            if (!IsResponseSuccessNonEmpty<OrderInfoDetailedDTO>(orderInfosAsl) || !IsResponseSuccessNonEmpty<ProdPlaceStatusDTO>(prodplacesStatusesAsl)) {
                lock (result) {
                    result = new List<InfoBarEntity>();
                }
                return false;
            }
            var orderInfos = orderInfosAsl.Data;
            var prodplacesStatuses = prodplacesStatusesAsl.Data;

            // Creates one entity per order info row. Because result was reset in
            // GetPPsWithActiveOrdersFromOses, these rows are appended to a fresh list.
            lock (result) {
                foreach (var it in orderInfos) {
                    InfoBarEntity infoBarEntity = new InfoBarEntity {
                        ProdPlaceId = it.ProdPlace_Id,
                        ProdPlaceName = it.ProdPlaceDes,
                        OrderId = it.Order_Id,
                        OrderNo = it.Order_No,
                        ProductNo = it.ProductNo,
                        AmountPerUnit = it.AmountPerUnit,
                        PlannedChangeoverTime = it.RiggTime,
                        DtoColor = it.StatusColor,
                        EstimatedAmount = it.EstimatedAmount,
                        StartTime = it.StartTime.HasValue ? it.StartTime.Value.GetZoned(it.TimeZone.GetTZ()) : (ZonedDateTime?) null,
                        PlannedEndTime = it.EndTime_planned.HasValue ? it.EndTime_planned.Value.GetZoned(it.TimeZone.GetTZ()) : (ZonedDateTime?) null,
                        SpeedGoal = it.SpeedGoal,
                        CycleTimeGoal = it.OpUnitTime,
                        MachineCycleTimeGoal = it.GoalCycleTimeMachine
                    };
                    // "now" is taken in the order's own time zone. A missing StartTime falls back
                    // to now, giving zero days, so NotCalcOrderTime stays false. Example: a start
                    // 10.5 days ago with daysToLookHistoryDeep = 10 gives true; exactly 10 days
                    // gives false, because the comparison is strict.
                    ZonedDateTime now = it.TimeZone.GetTZ().GetNow();
                    infoBarEntity.NotCalcOrderTime = (now - (infoBarEntity.StartTime ?? now)).TotalDays > daysToLookHistoryDeep;
                    infoBarEntity.IsSetCommonData = true;
                    // Only the first status row for the production place is used. When one is
                    // found, its colour overrides the order's StatusColor, and a null name or
                    // colour becomes an empty string.
                    var matchingProdPlaceStatus = prodplacesStatuses.FirstOrDefault(p => p.ProdPlace_Id == it.ProdPlace_Id);
                    if (matchingProdPlaceStatus != null) {
                        infoBarEntity.DTTypeName = matchingProdPlaceStatus.DTTypeNameLocalized ?? string.Empty;
                        infoBarEntity.MachineStatus = matchingProdPlaceStatus.MachineStatus;
                        infoBarEntity.Status = matchingProdPlaceStatus.Status;
                        infoBarEntity.DtoColor = matchingProdPlaceStatus.Color ?? string.Empty;
                        infoBarEntity.DTTypeGroup_Id = matchingProdPlaceStatus.DTTypeGroup_Id;
                        infoBarEntity.DtoBeginTime = matchingProdPlaceStatus.DTOBeginTime.HasValue
                            ? matchingProdPlaceStatus.DTOBeginTime.Value.GetZoned(matchingProdPlaceStatus.TimeZone.GetTZ())
                            : (ZonedDateTime?) null;
                    }
                    result.Add(infoBarEntity);
                }
            }
            return true;
        }

        /// <summary>
        /// On the first call the entry is created. Later it is rebuilt only when the production
        /// place set differs, which drops its stored data and refresh state. Otherwise the existing
        /// entry and its timing carry over between GetData calls.
        /// </summary>
        void FillAsyncServiceData(AsyncService service, DateTime nowDate, List<int> pps) {
            if (!asyncServicesData.ContainsKey(service)) {
                asyncServicesData.Add(service, new AsyncServiceData(service, nowDate, pps));
            } else {
                if (asyncServicesData[service].IsDifferentPPs(pps)) {
                    asyncServicesData[service] = new AsyncServiceData(service, nowDate, pps);
                }
            }
        }

        /// <summary>
        /// Every AsyncService value gets an entry, so the dictionary indexer in
        /// DoAsyncCallIfNecessary and FillAsyncDataResults finds a key for each service.
        /// </summary>
        void FillAsyncServicesData(DateTime nowDate, List<int> pps) {
            var servicesToLoad = Enum.GetValues(typeof (AsyncService));
            foreach (AsyncService service in servicesToLoad) {
                FillAsyncServiceData(service, nowDate, pps);
            }
        }

        /// <summary>
        /// The refresh interval is reapplied on every call, and IsNeedRefreshAndDoLock decides
        /// whether a request goes out now. The client factory receives the entry's Refresh value.
        /// The Retry.GetAsync call is not awaited here; its callback SetNewData stores rows into
        /// the entry, and FillAsyncDataResults reads whatever has been stored by the time it runs.
        /// </summary>
        void DoAsyncCallIfNecessary<T>(AsyncService service, DateTime nowDate, int refreshInterval, Func<int, ASLClientBase<List<T>>> getASLClient) {
            var serviceData = asyncServicesData[service];
            serviceData.RefreshInterval = refreshInterval;
            if (!serviceData.IsNeedRefreshAndDoLock(nowDate)) {
                return;
            }
            Retry.GetAsync(getASLClient(serviceData.Refresh), serviceData.SetNewData<T>);
        }

        void RequestAsyncData(int refreshInterval, int daysToLookHistoryDeep) {
            // A single timestamp is shared by all services, so every refresh decision in this pass
            // compares against the same instant.
            DateTime nowDate = DateTime.Now;
            FillAsyncServicesData(nowDate, PPIds);

            DoAsyncCallIfNecessary<AmountDTO>(AsyncService.amountOrder,
                                                      nowDate,
                                                      refreshInterval,
                                                      refresh => new AmountClient(aslUrl, prodplaceIds, ASLPeriod.order, refresh));

            // Today's produced amount uses the combined "max" of the day and order periods, unlike
            // amountOrder, which uses the order period alone.
            DoAsyncCallIfNecessary<AmountDTO>(AsyncService.amountToday,
                                                      nowDate,
                                                      refreshInterval,
                                                      refresh => new AmountClient(aslUrl, prodplaceIds, ASLPeriodFactory.Combined("max", ASLPeriod.day, ASLPeriod.order), refresh));

            DoAsyncCallIfNecessary<OrderEndTimeDTO>(AsyncService.orderEndTimeEstimatedAtStart,
                                                            nowDate,
                                                            refreshInterval,
                                                            refresh => new OrderEndTimeEstimatedAtStartClient(aslUrl, prodplaceIds, refresh));

            DoAsyncCallIfNecessary<OrderEndTimeEstimatedNow>(AsyncService.orderEndTimeEstimatedNow,
                                                  nowDate,
                                                  refreshInterval,
                                                  refresh => new OrderEndTimeEstimatedNowClient(aslUrl, prodplaceIds, refresh));

            DoAsyncCallIfNecessary<SpeedDTO>(AsyncService.speed,
                                                     nowDate,
                                                     refreshInterval,
                                                     refresh => new SpeedClient(aslUrl, prodplaceIds, ASLPeriod.order, refresh));

            DoAsyncCallIfNecessary<PaceDTO>(AsyncService.pace,
                                                     nowDate,
                                                     refreshInterval,
                                                     refresh => new PaceClient(aslUrl, prodplaceIds, ASLPeriod.hour, refresh));

            // The OEE period is the combined "max" of a duration of daysToLookHistoryDeep days and
            // the order period. For example, 7 gives a 7-day duration combined with the order.
            string activeOrdersLimitedByMaxDuration = ASLPeriodFactory.Combined("max",
                ASLPeriodFactory.Duration(ASLPeriodTimeUnit.day, daysToLookHistoryDeep), ASLPeriod.order);
            DoAsyncCallIfNecessary<OEEDTO>(AsyncService.oee,
                                                   nowDate,
                                                   refreshInterval,
                                                   refresh => new OEEClient(aslUrl, prodplaceIds, activeOrdersLimitedByMaxDuration, refresh));

            DoAsyncCallIfNecessary<OEEDTO>(AsyncService.oeeWeek,
                                                   nowDate,
                                                   refreshInterval,
                                                   refresh => new OEEClient(aslUrl, prodplaceIds, ASLPeriod.week, refresh));

            DoAsyncCallIfNecessary<OEEDTO>(AsyncService.oeeShift,
                                                   nowDate,
                                                   refreshInterval,
                                                   refresh => new OEEClient(aslUrl, prodplaceIds, ASLPeriod.shift, refresh));

            DoAsyncCallIfNecessary<TimeOverheadDTO>(AsyncService.timeOverhead,
                                                            nowDate,
                                                            refreshInterval,
                                                            refresh => new TimeOverheadClient(aslUrl, prodplaceIds, ASLPeriod.order, refresh));

            DoAsyncCallIfNecessary<ProductivityDTO>(AsyncService.productivity,
                                                            nowDate,
                                                            refreshInterval,
                                                            refresh => new ProductivityClient(aslUrl, prodplaceIds, refresh));

            DoAsyncCallIfNecessary<ChangeOverTimeDTO>(AsyncService.changeOver,
                                                              nowDate,
                                                              refreshInterval,
                                                              refresh => new ChangeOverTimeClient(aslUrl, prodplaceIds, ASLPeriod.order, refresh));
        }

        /// <summary>
        /// Each block reads one service's stored rows and copies fields onto matching entities.
        /// FindByPP matches by production place and period key id. Entities with no matching row
        /// keep whatever values they were created with.
        /// </summary>
        void FillAsyncDataResults() {
            lock (result) {
                {
                    foreach (var it in asyncServicesData[AsyncService.amountOrder].Get<AmountDTO>()) {
                        InfoBarEntity i = result.FindByPP(it.ProdPlace_Id, it.PeriodKeyId);
                        if (i != null) {
                            //фикс проблемы (в аслмобилке такого не было),
                            //что для заказов которые начались еще до периода 
                            //мы получаем полные суммы списанных, одобренных
                            //и произведенных деталей за все время
                            var match = periodKeys[PeriodAsl.currentOrder].FirstOrDefault(
                                    x => x.PeriodKeyId == it.PeriodKeyId);
                            // Order amounts are copied only when the row's period key is among the
                            // loaded currentOrder keys. Otherwise the flag is false and the amount
                            // fields are left untouched.
                            i.IsSetOrderAmountData = match != null;
                            if (i.IsSetOrderAmountData) {
                                i.ScrappedAmount = it.ScrappedAmount;
                                i.ApprovedAmount = it.ApprovedAmount;
                                i.ProducedAmount = it.TotalProducedAmount;
                                i.UnitsAmount = it.Units;
                            }
                        }
                    }
                }

                // Today's produced amount is applied whenever a matching entity exists, with no
                // period key check.
                foreach (var it in asyncServicesData[AsyncService.amountToday].Get<AmountDTO>()) {
                    var i = result.FindByPP(it.ProdPlace_Id, it.PeriodKeyId);
                    if (i != null) {
                        i.IsSetTodayAmountData = true;
                        i.ProducedAmountToday = it.TotalProducedAmount;
                    }
                }

                foreach (var it in asyncServicesData[AsyncService.orderEndTimeEstimatedAtStart].Get<OrderEndTimeDTO>()) {
                    var i = result.FindByPP(it.ProdPlace_Id, it.PeriodKeyId);
                    if (i != null) {
                        // A null CalculatedEndTime leaves IdealEndTime null. Otherwise it is
                        // converted into the row's time zone.
                        i.IdealEndTime = it.CalculatedEndTime?.GetZoned(it.TimeZone.GetTZ());
                    }
                }

                foreach (var it in asyncServicesData[AsyncService.orderEndTimeEstimatedNow].Get<OrderEndTimeEstimatedNow>()) {
                    var i = result.FindByPP(it.ProdPlace_Id, it.PeriodKeyId);
                    if (i != null) {
                        i.CalculatedEndTime = it.CalculatedEndTime?.GetZoned(it.TimeZone.GetTZ());
                    }
                }

                foreach (var it in asyncServicesData[AsyncService.speed].Get<SpeedDTO>()) {
                    var i = result.FindByPP(it.ProdPlace_Id, it.PeriodKeyId);
                    if (i != null) {
                        i.IsSetSpeedData = true;
                        i.Speed = it.SpeedInSeconds;
                        i.UnitsSpeed = it.Units;
                        i.CycleTime = it.CycleTime;
                        i.MachineCycleTime = it.MachineCycleTime;
                    }
                }

                // Pace is matched by production place only, so every entity of that place gets the
                // same value. It is applied only when a last-hour period key exists for that
                // place; otherwise IsSetPaceData is not set.
                foreach (PaceDTO it in asyncServicesData[AsyncService.pace].Get<PaceDTO>()) {
                    //возможна ситуация когда список result еще не заполнен элементами 
                    //из UpdateCommonData результат которого она использует
                    // пока просто засетим на все элементы т.к. в ASLServce DTO pace не привязано к
                    //конкретному периоду
                    var infoBarsOfProdPlace = result.Where(i => i.ProdPlaceId == it.ProdPlace_Id);
                    if (infoBarsOfProdPlace.Any()) {
                        // A place missing from the last1H keys (for example, when that refill
                        // failed or timed out) gets no pace this pass.
                        bool load = periodKeys[PeriodAsl.last1H].FirstOrDefault(i => i.ProdPlace_Id == it.ProdPlace_Id) != null;
                        if (load) {
                            foreach (var i in infoBarsOfProdPlace) {
                                i.IsSetPaceData = load;
                                i.Pace = it.Pace;
                                i.UnitsPace = it.Units;
                            }
                        }
                    }
                }
                // OEE uses the capped value and is matched on the period key, like the amount
                // rows.
                foreach (var it in asyncServicesData[AsyncService.oee].Get<OEEDTO>()) {
                    var i = result.FindByPP(it.ProdPlace_Id, it.PeriodKeyId);
                    if (i != null) {
                        i.OEE = it.OEE_capped;
                        i.OEEGoal = it.OEEGoal;
                    }
                }

                // Week OEE goes to every entity of the place. The goal is always copied, but the
                // value becomes null when the place has no currentWeek key.
                foreach (var it in asyncServicesData[AsyncService.oeeWeek].Get<OEEDTO>()) {
                    var infoBarsOfProdPlace = result.Where(i => i.ProdPlaceId == it.ProdPlace_Id);
                    if (infoBarsOfProdPlace.Count() != 0) {
                        //бывает, что currentWeek у prodPlace нет, так как заказ был только-что начат
                        var match = periodKeys[PeriodAsl.currentWeek].FirstOrDefault(i => i.ProdPlace_Id == it.ProdPlace_Id);
                        foreach (var i in infoBarsOfProdPlace) {
                            i.OEEWeek = match != null ? it.OEE_capped : (double?) null;
                            i.OEEWeekGoal = it.OEEGoal;
                        }
                    }
                }

                // Shift OEE follows the same rule as week OEE, using currentShift keys.
                foreach (var it in asyncServicesData[AsyncService.oeeShift].Get<OEEDTO>()) {
                    var infoBarsOfProdPlace = result.Where(i => i.ProdPlaceId == it.ProdPlace_Id);
                    if (infoBarsOfProdPlace.Count() != 0) {
                        var match = periodKeys[PeriodAsl.currentShift].FirstOrDefault(i => i.ProdPlace_Id == it.ProdPlace_Id);
                        //бывает, что currentShift у prodPlace нет, так как заказ был только-что начат
                        foreach (var i in infoBarsOfProdPlace) {
                            i.OEEShift = match != null ? it.OEE_capped : (double?) null;
                            i.OEEShiftGoal = it.OEEGoal;
                        }
                    }
                }

                // Time overhead is set with its flag whenever an entity matches the row's
                // production place and period key.
                foreach (var it in asyncServicesData[AsyncService.timeOverhead].Get<TimeOverheadDTO>()) {
                    var i = result.FindByPP(it.ProdPlace_Id, it.PeriodKeyId);
                    if (i != null) {
                        i.IsSetTimeOverheadData = true;
                        i.TimeOverhead = it.TimeOverhead;
                    }
                }

                // Productivity matches on production place and order id instead of period key.
                // SingleOrDefault throws if two entities share both, and a null Productivity is
                // stored as 0.
                foreach (var it in asyncServicesData[AsyncService.productivity].Get<ProductivityDTO>()) {
                    var i = result.SingleOrDefault(r => r.ProdPlaceId == it.ProdPlace_Id &&
                            r.OrderId == it.OrderId);
                    if (i != null) {
                        i.IsSetProductivityData = true;
                        i.Productivity = it.Productivity ?? 0;
                    }
                }

                foreach (var it in asyncServicesData[AsyncService.changeOver].Get<ChangeOverTimeDTO>()) {
                    var i = result.FindByPP(it.ProdPlace_Id, it.PeriodKeyId);
                    if (i != null) {
                        // The value is divided by 60 in floating point, e.g. 450 becomes 7.5.
                        i.ChangeoverTime = it.ChangeOverTime / 60d;
                    }
                }
            }
        }

        /// <summary>
        /// Получает pp_ids для группы операторских станций аля GetOperatorStationsInfo
        /// </summary>
        /// <param name="osIds"></param>
        /// <param name="language"></param>
        /// <returns></returns>
        bool GetPPsWithActiveOrdersFromOses(List<int> osIds, string language) {
            try {
                // The result list is reset before the request, so a failed or throwing lookup
                // leaves GetData returning an empty list.
                result = new List<InfoBarEntity>();
                // The station group ids are joined into one comma-separated string, and the
                // refresh interval passed is 0.
                var opStationsAsl = Retry.Get(new OperatorStationInfoClient(aslUrl, String.Join(",", osIds), 0), language);
                if (!IsResponseSuccessNonEmpty<OperatorStationCollectionInfoDTO>(opStationsAsl)) {
                    return false;
                }

                // Only the first element of Data is read. Production places of stations with an
                // active order are flattened and sorted ascending without removing duplicates, so
                // the same set of places yields the same list and id string each call.
                PPIds = opStationsAsl.Data[0].OperatorStations.Where(x => x.HasActiveOrder)
                    .SelectMany(x => x.ProdPlaces.Select(y => y.ProdPlaceID))
                    .OrderBy(x => x)
                    .ToList();
                // An empty list counts as failure, so GetData returns the empty result without
                // loading anything else.
                return PPIds.Count > 0;
            }
            catch(Exception ex){
                // Any exception is logged and turned into false, leaving result as the empty list
                // assigned above.
                Log.Exception(ex);
                return false;
            }
        }

        /// <summary>
        /// Получение данных из backend для service Infobar
        /// </summary>
        /// <param name="osIds">Id групп операторских станций</param>
        /// <param name="refreshInterval">Interval обновления данных</param>
        /// <param name="daysToLookHistoryDeep">Глубина выборки данных</param>
        /// <param name="language"></param>
        /// <returns></returns>
        public List<InfoBarEntity> GetData(List<int> osIds, int refreshInterval, int daysToLookHistoryDeep, string language) {
            // The whole pipeline runs on a task and GetData blocks on Result. Exceptions that
            // escape the task surface as an AggregateException. The steps must stay in this order:
            // ids first, then period keys, then entities, then async requests, then filling.
            return Task.Factory.StartNew(() => {
                                             if (!GetPPsWithActiveOrdersFromOses(osIds, language)) {
                                                 return result;
                                             }
                                             ForceRefreshPeriodData();

                                             if (!UpdateCommonData(refreshInterval, daysToLookHistoryDeep, language)) {
                                                 // A new empty list is returned here, not the result
                                                 // field.
                                                 return new List<InfoBarEntity>();
                                             }
                                             RequestAsyncData(refreshInterval, daysToLookHistoryDeep);
                                             FillAsyncDataResults();
                                             // Returns the filled field. Metrics whose services
                                             // have no stored data yet leave their entity fields
                                             // at the values set in UpdateCommonData.
                                             return result;
                                         }).Result;
        }
    }
}
