/*
 * Serves ASL client results without blocking the caller. Get looks the client URL up in the cache
 * and returns the data if found; otherwise it starts a background request and returns null. The
 * URL stays in pendingRequests while that request runs, so repeated calls don't start it twice. A
 * successful response is cached, and the URL is removed whether the call succeeds or fails. After
 * UseCacheOnly, cache misses start nothing. A started-request counter is guarded by the
 * pendingRequests lock.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using ASL.Abstract;
using ASL.Client;
using Asl.Client.Auth;
using BRATAFEN.BL.Common.Classes;
using Translation;

namespace ASLClient
{
    /// <summary>
    /// Это провайдер для клиентов ASL.
    /// Его задача реализовать кэширование и вызов без блокировки UI.
    /// </summary>
    public class AslDataProvider
    {
        /// <summary>
        /// Builds a client; the period variant receives the ASL range string chosen by the Get
        /// overload.
        /// </summary>
        public delegate ASLClientBase<T> getClientDelegate<T>() where T : class, System.Collections.IList;

        public delegate ASLClientBase<T> getClientWithPeriodDelegate<T>(string aslPeriod)
            where T : class, System.Collections.IList;
        
        private readonly AslDataCache cache = new AslDataCache();

        private readonly HashSet<string> pendingRequests = new HashSet<string>();

        private readonly string aslWholeTimerange;
        private readonly string aslCrossTimerange;
        private readonly GlobalizationInfo globalization;
        private readonly AxLog log;

        private bool useCacheOnly;

        public AslDataProvider(AxLog log, DateRange wholePeriod, GlobalizationInfo globalization)
        {
            // Both ranges are built once; the crossed one wraps the whole range, so a range R
            // becomes "Cross|Period=R".
            aslWholeTimerange = ASLPeriodFactory.Range(wholePeriod.FromDate, wholePeriod.ToDate);

            aslCrossTimerange = CrossThePeriod(aslWholeTimerange);

            this.globalization = globalization;

            this.log = log;
        }

        private string CrossThePeriod(string period)
        {
            return $"Cross|Period={period}";
        }

        /// <summary>
        /// Returns the data plus whether the URL had any cache entry; an entry of the wrong
        /// response type still counts as cached, giving null without a new request.
        /// </summary>
        private (T, bool) CheckInAslResultsCache<T>(string clientUrl) where T : class
        {
            var cachedUsage = cache[clientUrl];

            if (cachedUsage == null)
            {
                return (null, false);
            }

            var serviceResponse = cachedUsage?.Info as ServiceResponse<T>;

            if (serviceResponse == null)
            {
                log.Error($"Wrong response type {cachedUsage?.Info.GetType()}" +
                          $" or no response while should be {typeof(ServiceResponse<T>)} " +
                          $"for request {clientUrl}");
            }

            return (serviceResponse?.Data, true);
        }

        private int requestsCount;
        private bool doCountRequests = true;

        /// <summary>
        /// Returns how many requests were started since counting last restarted and stops counting
        /// until RestartRequestCounting.
        /// </summary>
        public int GetRequestsCountAndStop()
        {
            lock (pendingRequests)
            {
                doCountRequests = false;

                return requestsCount;
            }
        }

        private void TryAddInAsyncRequestsCache<T>(ASLClientBase<T> client) where T : class
        {
            lock (pendingRequests)
            {
                // Rechecked under the lock because another caller may have added the URL since
                // Get tested it.
                if (PresentInAslRequestsCache<T>(client.URL))
                {    
                    return;
                }

                if (doCountRequests)
                {
                    requestsCount++;
                }

                pendingRequests.Add(client.URL);
            }

            // The request runs in a separate task, so this method returns right after registering
            // the URL.
            Task.Factory.StartNew(() =>
            {
                var logMessage = $"call {client.URL}";
                try
                {
                    log.Info($"Started {logMessage}");

// ReSharper disable once AccessToModifiedClosure
                    var response = Retry.Get(client,client.CultureName);

                    try
                    {
                        // Only successful responses are cached; a failure leaves no entry, so a
                        // later Get for the URL starts a new request.
                        if (response != null && response.ResponseInfo.IsSuccess)
                        {
                            cache[client.URL] = new AslClientUsage<T>
                            {
                                Info = response,
                                ResponseInfo = response?.ResponseInfo
                            };

                            log.Info($"Got data" +
                                     $" from {logMessage}" +
                                     $", it takes {response.ResponseInfo.RequestTime}");
                        }
                        else
                        {
                            log.Error($"No success for {logMessage}");
                        }
                    }
                    finally
                    {
                        // The finally removes the URL after normal handling; the outer catch
                        // removes it when Retry.Get throws before the inner try.
                        lock (pendingRequests)
                        {
                            pendingRequests.Remove(client.URL);
                        }
                    }
                }
                catch (Exception e)
                {
                    log.Exception($"Failed {logMessage}", e);

                    lock (pendingRequests)
                    {
                        pendingRequests.Remove(client.URL);
                    }
                }
            });
        }

        /// <summary>
        /// Like the other Get calls, returns null until the logo request has finished and been
        /// cached.
        /// </summary>
        public Stream GetCustomerLogo(string aslUrl)
        {
            return Get<Stream>(new LogoClient(aslUrl, null));
        }

        /// <summary>
        /// Returns already cached data or starts call of the asl service and returns null
        /// and then on the next calls will return the data forever.
        /// So for multiple calls use a computational cache of the view.
        /// </summary>
        public T Get<T>(getClientDelegate<T> getClient) where T : class, System.Collections.IList
        {
            return Get(getClient());
        }

        public T Get<T>(getClientWithPeriodDelegate<T> getClient, bool useCrossedPeriod) where T : class, System.Collections.IList
        {
            // Picks one of the two ranges prepared in the constructor.
            var aslTimeRange = useCrossedPeriod ? aslCrossTimerange : aslWholeTimerange;

            return Get(getClient(aslTimeRange));
        }

        public T GetWithPeriod<T>(
            getClientWithPeriodDelegate<T> getClient, DateRange fromTo, bool useCrossedPeriod) where T : class, System.Collections.IList
        {
            // Unlike the overload above, builds the range from the given dates on each call.
            var aslTimeRange = ASLPeriodFactory.Range(fromTo.FromDate, fromTo.ToDate);

            if (useCrossedPeriod)
            {
                aslTimeRange = CrossThePeriod(aslTimeRange);
            }
            return Get(getClient(aslTimeRange));
        }

        /// <summary>
        /// Culture is set before the URL is read, then cached data or null is returned; null also
        /// comes back while a request is pending or in cache-only mode.
        /// </summary>
        private T Get<T>(ASLClientBase<T> client) where T : class
        {
            client.CultureName = globalization.Language;

            var (result, isInCache) = CheckInAslResultsCache<T>(client.URL);

            if (isInCache)
            {
                return result;
            }

            if (!PresentInAslRequestsCache<T>(client.URL) && !useCacheOnly)
            {
                TryAddInAsyncRequestsCache(client);
            }

            return null;
        }

        private bool PresentInAslRequestsCache<T>(string url) where T : class
        {
            lock (pendingRequests)
            {
                return pendingRequests.Contains(url);
            }
        }

        /// <summary>
        /// True while at least one background request has neither finished nor failed.
        /// </summary>
        public bool AnyPendingRequest()
        {
            return pendingRequests.Count > 0;
        }

        /// <summary>
        /// Nothing sets this back, so from now on cache misses return null without requests.
        /// </summary>
        public void UseCacheOnly()
        {
            useCacheOnly = true;
        }

        /// <summary>
        /// Zeroes the counter and turns counting back on under the lock used when requests are
        /// registered.
        /// </summary>
        public void RestartRequestCounting()
        {
            lock (pendingRequests)
            {
                doCountRequests = true;
                requestsCount = 0;
            }
        }
    }
}
