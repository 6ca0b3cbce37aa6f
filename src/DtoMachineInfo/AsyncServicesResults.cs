/*
 * Caches the latest responses of many ASL services for one production place and refreshes them in
 * the background. RequestAsyncData prepares the periods and filters. For each requested service,
 * AskForResultsIfNeeded checks that service's AsyncData entry, builds a client and starts a task
 * that calls Retry.Get and stores the result with SetNewData. The caller waits at most five
 * seconds for the started tasks; slower tasks finish later and write into the same shared
 * dictionary. GetData reads whatever is cached for a service, so it returns an empty sequence
 * until a first response arrives.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using ASL.Abstract;
using ASL.Client;
using ASL.Client.ProductionTime;
using ASL.Services.Services;
using ASL.Services.Services.OverallStatistics;

using Asl.Client.Auth;

using BRATAFEN.BL.Common.Classes;

namespace ASLClient.DtoMachineInfo
{
    /// <summary>
    /// One instance holds state for a single production place; its dictionary entries are created
    /// once in the constructor and reused by every RequestAsyncData call.
    /// </summary>
    class AsyncServicesResults
    {
        readonly int ppId;
        readonly string locale;
        /// <summary>
        /// Holds one entry per AsyncService value, filled in the constructor, so indexing by
        /// service never misses; each entry carries its own locking.
        /// </summary>
        readonly ConcurrentDictionary<AsyncService, AsyncData> data;
        /// <summary>
        /// Upper bound on how long RequestAsyncData blocks; tasks still running after it keep going
        /// and store their result when they finish.
        /// </summary>
        readonly TimeSpan ASYNC_SERVICE_TIMEOUT = TimeSpan.FromSeconds(5);
        readonly string aslUrl;

        /// <summary>
        /// Empty, so every service currently uses a factor of 1; an entry of 20 combined with an
        /// interval of 30 would make that service refresh only after 600 seconds.
        /// </summary>
        readonly Dictionary<AsyncService, double> refreshIntervalCoef = new Dictionary<AsyncService, double>
        {
            /* Тут коэфициенты множителя ручного в файле, можно указать, чтобы для какого-то async метода
             * интервал обновления устанавливался в 20 раз больше установленного руками. Ключ - название
             * метода, значение - множитель.
             */
        };

        /// <summary>
        /// Per-service cache entry; its request flag, last refresh time and data are changed under
        /// a lock on the entry itself.
        /// </summary>
        private class AsyncData
        {
            private bool hasData;
            /// <summary>
            /// True from the moment a request is claimed until SetNewData runs; while it is set, no
            /// new request for this service is started.
            /// </summary>
            private bool isAsyncWaiting;
            /// <summary>
            /// DateTime.MinValue until the first store, and only consulted once hasData is true.
            /// </summary>
            private DateTime lastRefresh;
            private IEnumerable<object> data;

            public AsyncData()
            {
                hasData = false;
                isAsyncWaiting = false;
                lastRefresh = DateTime.MinValue;
                data = new List<object>();
            }


            private bool IsNeedRefresh(DateTime nowDate, TimeSpan refreshInterval)
            {
                if (isAsyncWaiting) //текущий запрос может быть еще не завершился, спам лишь нагрузит БД
                    return false;

                if (!hasData) //еще ни разу не брали данные - должны сделать это как можно скорее
                    return true;

                // Strictly greater: with a 30-second interval the entry becomes due only once more
                // than 30 seconds have passed since the last store, measured against the nowDate
                // the caller captured.
                return nowDate - lastRefresh > refreshInterval;
            }

            /// <summary>
            /// Returns true to only one of several concurrent callers and sets isAsyncWaiting for
            /// it; that caller is then expected to call SetNewData, which clears the flag.
            /// </summary>
            internal bool IsNeedRefreshAndDoLock(DateTime nowDate, TimeSpan refreshInterval)
            {
                // A check without the lock, so the common not-due case avoids locking.
                if (!IsNeedRefresh(nowDate, refreshInterval))
                    return false;

                //потоковая блокировка, i.e. если в данный момент кто-то вызвал этот метод , c некоторым запозданием, то этот метод вызван уже не будет
                lock (this)
                {
                    // Checked again inside the lock because another thread may have claimed the
                    // request between the first check and acquiring the lock.
                    if (!IsNeedRefresh(nowDate, refreshInterval))
                        return false;

                    isAsyncWaiting = true;
                    return true;
                }
            }

            /* здесь может приходить null - например когда в параллельном потоке мы запрашиваем выпуск, а этого
             * производственного места нет - тогда асинхронные методы вернут null и мы запишем пустое в value */
            internal void SetNewData<T>(ServiceResponse<List<T>> response)
            {
                // A null response or null Data leaves hasData false, so the next RequestAsyncData
                // treats the service as never loaded and asks again at once instead of waiting the
                // interval.
                var hasDataBool = response != null && response.Data != null;

                // Where and Select are deferred, so the null filter and the object conversion run
                // each time the stored sequence is enumerated, over response.Data as it is at that
                // time.
                IEnumerable<object> dataList =
                    hasDataBool
                        ? response.Data.Where(i => i != null).Select(i => (object)i)
                        : new List<object>();

                lock (this)
                {
                    isAsyncWaiting = false;
                    // The timestamp is taken when the response arrives rather than when the
                    // request started, so the next interval counts from completion.
                    lastRefresh = DateTime.Now;
                    data = dataList;
                    hasData = hasDataBool;
                }
            }

            /// <summary>
            /// Read without the lock; returns whichever sequence was stored last.
            /// </summary>
            public IEnumerable<object> GetData()
            {
                return data;
            }
        }

       internal AsyncServicesResults(int _ppId, string _locale, string _aslUrl)
        {
            ppId = _ppId;
            locale = _locale;

            // Creating an entry for every enum value up front lets the rest of the class index
            // data[service] directly.
            data = new ConcurrentDictionary<AsyncService, AsyncData>();
            foreach (AsyncService a in Enum.GetValues(typeof(AsyncService)))
                data.TryAdd(a, new AsyncData());

            aslUrl = _aslUrl;
        }


        /// <summary>
        /// Returns null when the service was not requested or is not yet due, and otherwise a
        /// started task; callers must skip the nulls.
        /// </summary>
        private Task AskForResultsIfNeeded<T>(IEnumerable<AsyncService> servicesList,  //для каких сервисов сегодня надо выполнить работу?
             AsyncService service, DateTime nowDate, int interval,
            Func<int, ASLClientBase<List<T>>> getAslClient)
        {
            if (!servicesList.Contains(service))
                return null;

            // Scales the base interval, in seconds, by the service's coefficient, defaulting to 1;
            // the client factory still receives the unscaled interval.
            double refreshInterval = (refreshIntervalCoef.ContainsKey(service) ? refreshIntervalCoef[service] : 1) * interval;

            // A true result has already marked the entry as waiting, so the task started below has
            // to reach SetNewData before this service can be refreshed again.
            if (!data[service].IsNeedRefreshAndDoLock(nowDate, TimeSpan.FromSeconds(refreshInterval)))
                return null;

            // The client is built on the calling thread; only the Retry.Get call and the store run
            // on the task.
            var client = getAslClient(interval);

            return Task.Factory.StartNew(() =>
           {
               data[service].SetNewData(Retry.Get(client, locale));
           });

        }


        internal void RequestAsyncData(
            IEnumerable<AsyncService> servicesList,
            int interval, int daysToLookHistoryDeep)
        {
            // Captured once, so every service in this pass is judged against the same moment.
            DateTime nowDate = DateTime.Now;

            string ppStr = ppId.ToString();

            //На сколько дней назад считаем, если еще заказа не началось
            string longHistoryPeriod =
               ASLPeriodFactory.Combined("max",
                   ASLPeriodFactory.Duration(ASLPeriodTimeUnit.Day, daysToLookHistoryDeep),
                   ASLPeriod.CurrentOrder);

            // Built from ASLPeriod.Today and this production place; used only for the
            // todayMachineDetailedOrders statistics.
            DataFilter CurrentOrderLimitedByMaxDurationFilter =
                new DataFilter(ASLPeriod.Today.ToString(), ppStr);

            // The four amount fields requested from OrderStatisticsClient for
            // todayMachineDetailedOrders.
            var fieldsForAmountStatistics = new List<OrderStatisticsField>
           {
               OrderStatisticsField.planProdAmount,
               OrderStatisticsField.prodAmount,
               OrderStatisticsField.defectiveAmount,
               OrderStatisticsField.defoundAmount
           };

            // Each element is either null or a running task. The amountOrderToday factory reads
            // DateTime.Now when AskForResultsIfNeeded invokes it, so its range runs from midnight
            // to that moment. The orderHistoricalCsFields factory is obtained from
            // GetOrderCsValues(ppId) while this array is built.
            Task[] allTasks = new Task[] {
                AskForResultsIfNeeded(servicesList, AsyncService.orderInfo, nowDate, interval,
                    (refresh) => new OrderInfoDetailedClient(aslUrl, ppStr, refresh)),

                  AskForResultsIfNeeded(servicesList, AsyncService.ppStatus, nowDate, interval,
                    (refresh) => new ProdPlaceStatusClient (aslUrl, ppStr, true, refresh)),

                AskForResultsIfNeeded(servicesList, AsyncService.amountOrder, nowDate, interval,
                    (refresh) => new AmountClient (aslUrl, ppStr, ASLPeriod.CurrentOrder, refresh, false /* withTitle */)),
                AskForResultsIfNeeded(servicesList, AsyncService.amountActiveOrders, nowDate, interval,
                    (refresh) => new AmountClient (aslUrl, ppStr, ASLPeriod.ActiveMachineOrders, refresh, false /* withTitle */)),
                AskForResultsIfNeeded(servicesList, AsyncService.amountOrderToday, nowDate, interval,
                    (refresh) => new AmountClient (aslUrl, ppStr, ASLPeriodFactory.Combined("max", ASLPeriodFactory.Range(DateTime.Now.Date, DateTime.Now), ASLPeriod.CurrentOrder), refresh, false /* withTitle */)),
                AskForResultsIfNeeded(servicesList, AsyncService.todayMachineOrder, nowDate, interval,
                    (refresh) => new AmountClient (aslUrl, ppStr, ASLPeriod.Today, refresh, false /* withTitle */)),

                AskForResultsIfNeeded(servicesList, AsyncService.todayMachineDetailedOrders, nowDate, interval,
                    (refresh) => new OrderStatisticsClient (aslUrl, CurrentOrderLimitedByMaxDurationFilter, refresh, fieldsForAmountStatistics)),
                AskForResultsIfNeeded(servicesList, AsyncService.orderEndTimeEstimatedAtStart, nowDate, interval,
                    (refresh) => new OrderEndTimeEstimatedAtStartClient (aslUrl, ppStr, refresh)),
                AskForResultsIfNeeded(servicesList, AsyncService.orderEndTimeEstimatedNow, nowDate, interval,
                    (refresh) => new OrderEndTimeEstimatedNowClient (aslUrl, ppStr, refresh)),
                AskForResultsIfNeeded(servicesList, AsyncService.teamInfo, nowDate, interval,
                    (refresh) => new TeamInfoClient (aslUrl, ppStr, refresh)),
                AskForResultsIfNeeded(servicesList, AsyncService.productivity, nowDate, interval,
                    (refresh) => new ProductivityClient(aslUrl, ppStr, refresh)),

                AskForResultsIfNeeded(servicesList, AsyncService.changeOver, nowDate, interval,
                    (refresh) => new ChangeOverTimeClient (aslUrl, ppStr, ASLPeriod.CurrentOrder, refresh)),
                AskForResultsIfNeeded(servicesList, AsyncService.paceLast5Min, nowDate, interval,
                    (refresh) => new PaceWithGoalClient (aslUrl, ppStr, ASLPeriodFactory.Duration(ASLPeriodTimeUnit.Minutes, 5), refresh)),
                AskForResultsIfNeeded(servicesList, AsyncService.paceLastHour, nowDate, interval,
                    (refresh) => new PaceWithGoalClient (aslUrl, ppStr, ASLPeriod.LastHour, refresh)),

                AskForResultsIfNeeded(servicesList, AsyncService.oeeOrder, nowDate, interval,
                    (refresh) => new OEEClient(aslUrl, ppStr, longHistoryPeriod, refresh)),
                AskForResultsIfNeeded(servicesList, AsyncService.oeeWeek, nowDate, interval,
                    (refresh) => new OEEClient(aslUrl, ppStr, ASLPeriod.WeekByMoscowTime, refresh)),
                AskForResultsIfNeeded(servicesList, AsyncService.oeeShift, nowDate, interval,
                    (refresh) => new OEEClient(aslUrl, ppStr, ASLPeriod.CurrentShift, refresh)),

                AskForResultsIfNeeded(servicesList, AsyncService.cycleTimeCurrentOrder, nowDate, interval,
                    (refresh) => new SpeedWithGoalClient (aslUrl, ppStr, ASLPeriod.CurrentOrder, refresh)),
                AskForResultsIfNeeded(servicesList, AsyncService.cycleTimeCurrentShift, nowDate, interval,
                    (refresh) => new SpeedWithGoalClient (aslUrl, ppStr, ASLPeriod.CurrentShift, refresh)),
                AskForResultsIfNeeded(servicesList, AsyncService.cycleTimeLastHour, nowDate, interval,
                    (refresh) => new SpeedWithGoalClient (aslUrl, ppStr, ASLPeriod.LastHour, refresh)),
                AskForResultsIfNeeded(servicesList, AsyncService.cycleTimeToday, nowDate, interval,
                    (refresh) => new SpeedWithGoalClient (aslUrl, ppStr, ASLPeriod.Today, refresh)),

                AskForResultsIfNeeded(servicesList, AsyncService.cycleTimeMachine, nowDate, interval,
                    (refresh) => new SpeedClient (aslUrl, ppStr, ASLPeriod.CurrentOrder, refresh)),
                AskForResultsIfNeeded(servicesList, AsyncService.timeOverhead, nowDate, interval,
                    (refresh) => new TimeOverheadClient (aslUrl, ppStr, ASLPeriod.CurrentOrder, refresh)),


                AskForResultsIfNeeded(servicesList, AsyncService.orderHistoricalCsFields, nowDate, interval,
                    new ExtendedOrderAttributesClient(new AslUrl(aslUrl)).GetOrderCsValues(ppId)),
                AskForResultsIfNeeded(servicesList, AsyncService.timeUsedWithinCurrentCycle, nowDate, interval,
                    (refresh) => new PlanProdTimeOfActiveCycleClient (aslUrl, ppStr, refresh))
            };

            // Nulls are removed because WaitAll does not accept null tasks. The boolean result is
            // ignored, so after five seconds the method returns while unfinished services still
            // show their previous data.
            Task.WaitAll(allTasks.Where(task => task != null).ToArray(), ASYNC_SERVICE_TIMEOUT);
        }

       /// <summary>
       /// Cast&lt;T&gt; is deferred, so a wrong T only throws InvalidCastException when the result
       /// is enumerated; before the first successful response the sequence is empty.
       /// </summary>
       internal IEnumerable<T> GetData<T>(AsyncService service)
        {
            return data[service].GetData().Cast<T>();
        }

    }

}
