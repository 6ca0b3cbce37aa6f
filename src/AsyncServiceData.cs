/*
 * Tracks refresh timing for one asynchronous service's data. IsNeedRefreshAndDoLock tells one
 * caller a refresh is due and marks it waiting, so others get false; SetNewData stores the result,
 * clears the flag and adjusts a coefficient that stretches the period after slow requests. Get
 * returns stored items cast to a type, skipping nulls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ASL.Abstract;
using BRATAFEN.BL.Common.Extensions;

namespace ASLClient
{
    internal class AsyncServiceData
    {
        #region Privates

        /// <summary>
        /// Seconds; used for every service except Scada and Measurement, which use
        /// AmountClientRefreshInterval.
        /// </summary>
        private int refreshInterval = 60;
        
        private bool hasData;
        private bool isAsyncWaiting;
        private DateTime lastRefresh;
        private IEnumerable<dynamic> data;
        private readonly List<int> pp_Ids;

        #endregion

        #region Constants

        public const int AmountClientRefreshInterval = 5;

        #endregion
       
        #region Internals

        internal readonly AsyncService Service;

        internal int RefreshInterval
        {
            get
            {
                switch (Service)
                {
                    case AsyncService.Scada:
                    case AsyncService.Measurement:
                        return AmountClientRefreshInterval;
                    default:
                        return refreshInterval;
                }
            }
            set { refreshInterval = value; }
        }

        /// <summary>
        /// Null means coefficient 1; otherwise 2 to MaxRefreshCoeff, set when requests outlast the
        /// interval.
        /// </summary>
        private int? refreshCoeffOptimized;
        
        internal const int MaxRefreshCoeff = 10;
        internal int RefreshCoeff => refreshCoeffOptimized ?? 1;

        /// <summary>
        /// Effective period in seconds, e.g. interval 60 with coefficient 3 gives 180.
        /// </summary>
        internal int Refresh => RefreshInterval * RefreshCoeff;

        /// <summary>
        /// Milliseconds of the previous successful request; while null, SetNewData leaves the
        /// coefficient unchanged.
        /// </summary>
        internal long? LastRequestTime;
        #endregion

        public AsyncServiceData(AsyncService service, DateTime aLastRefresh, List<int> aPp_Ids)
        {
            Service = service;

            hasData = false;
            lastRefresh = aLastRefresh;
            pp_Ids = aPp_Ids;
            data = new List<dynamic>();
        }

        private bool IsNeedRefresh(DateTime nowDate)     // Если от последнего раза обращения прошло достаточно времени, то высчитываем новые объекты
        {
            // A refresh in flight blocks another until SetNewData runs.
            if (isAsyncWaiting)
            {
                return false;
            }

            if (!hasData)
            {
                return true;
            }

            return lastRefresh + TimeSpan.FromSeconds(Refresh) < nowDate;
        }

        internal bool IsNeedRefreshAndDoLock(DateTime nowDate)
        {
            if (!IsNeedRefresh(nowDate))
            {
                return false;
            }

            // Rechecked under the lock so only one concurrent caller sets the flag and gets true.
            lock (this)
            {
                if (!IsNeedRefresh(nowDate))
                {
                    return false;
                }

                isAsyncWaiting = true;

                return true;
            }
        }

        internal void SetNewData<T>(ServiceResponse<List<T>> eventResult)
        {
            lock (this)
            {
                isAsyncWaiting = false;
                lastRefresh = DateTime.Now;

                data = new List<dynamic>();
                // With no data, hasData is false, so the next IsNeedRefresh returns true at once
                // despite the updated lastRefresh.
                hasData = eventResult != null && eventResult.Data != null;

                if (hasData)
                {
                    data = eventResult.Data.Cast<dynamic>().ToList();

                    var newReqLength = eventResult.ResponseInfo.RequestTime;

                    if (LastRequestTime != null)
                    {
                        // Request ms over interval ms: with a 5 s interval a 12000 ms request
                        // gives 2.4, raising the coefficient to 3; under 1 resets it.
                        var realCoeff =  (double)newReqLength / (RefreshInterval * 1000) ;

                        if (realCoeff < 1)
                        {
                            refreshCoeffOptimized = null;
                        }
                        else if (realCoeff <= RefreshCoeff)
                        {
                            // A request no slower than the current coefficient allows keeps the
                            // coefficient.
                        }
                        else
                        {
                            refreshCoeffOptimized = Math.Min((int) Math.Ceiling(realCoeff), MaxRefreshCoeff);
                        }
                    }

                    LastRequestTime = newReqLength;
                }
                else
                {
                    LastRequestTime = null;
                }
            }
        }

        public IEnumerable<T> Get<T>() => data.Cast<T>().Where(element => element != null);

        /// <summary>
        /// True when the lengths differ or an old id is missing from the new list; order does not
        /// matter.
        /// </summary>
        public bool IsDifferentPPs(List<int> newPp_Ids) => pp_Ids.Count != newPp_Ids.Count || pp_Ids.Except(newPp_Ids).Count() > 0;
    }
}
