/*
 * Wraps requests to an ASL service at one base address. Each lookup builds an ASL client object,
 * sends it through Retry.Get, Retry.Post or the client's own Fetch, and turns the response into
 * ids, strings or mapped objects. Several lookups catch every exception, log it through the shared
 * Log and return an empty list, empty string or 0 instead of throwing. RequestAslClient is the
 * shared path for derived classes: it validates the response before returning its data. The period
 * helpers only build query strings with ASLPeriodFactory and don't go through Retry.
 */
using System;
using BRATAFEN.BL.Common.Classes;
using System.Collections.Generic;
using System.Linq;
using ASLClient.Mapper;
using BRATAFEN.BL.Common.Extensions;
using Polly;

namespace ASLClient
{
    public class BaseClient
    {
        /// <summary>
        /// Read from AslUrl.Value once at construction and passed to every client built in this
        /// class.
        /// </summary>
        protected readonly string aslUrl;
        protected internal readonly AxLog Log = AxLog.Logger("ASLLog", true);

        public BaseClient(AslUrl aslUrl)
        {
            this.aslUrl = aslUrl.Value;
        }

        /// <summary>
        /// Each read issues a real version request; because GetVersion turns any failure into an
        /// empty string, this is false whenever that request fails or yields no version.
        /// </summary>
        public bool IsConnected => !string.IsNullOrEmpty(GetVersion());

        /// <summary>
        /// Returns Data only when the response is non-null, ResponseInfo reports success, and Data
        /// is neither null nor default(T); every other outcome is logged and gives default(T), so
        /// callers can't tell a failure from a genuine default result.
        /// </summary>
        protected T RequestAslClient<T>(ASL.Client.ASLClientBase<T> client, HttpMethod requestMethod)
        {
            ASL.Abstract.ServiceResponse<T> response = null;
            try
            {
                switch (requestMethod)
                {
                    case HttpMethod.Get:
                        response = Retry.Get(client);
                        break;
                    case HttpMethod.Post:
                        response = Retry.Post(client);
                        break;
                    default:
                        // This is thrown inside the try, so the general catch logs it and
                        // default(T) is returned.
                        throw new ArgumentOutOfRangeException("Request method is not supported");
                }

                if (response == null)
                {
                    throw new ASLRequestException($"{client.GetType().Name} returned null");
                }
                if (response.ResponseInfo == null || !response.ResponseInfo.IsSuccess)
                {
                    throw new ASLRequestException($"{client.GetType().Name} didn't return success");
                }
                // For a value type, a genuine default such as 0 for int is treated as missing
                // data.
                if (response.Data == null || response.Data.Equals(default(T)))
                {
                    throw new ASLRequestException($"{client.GetType().Name} didn't return Data object");
                }
            }
            catch (ASLRequestException ex)
            {
                Log.Error(ex.Message);
                return default(T);
            }
            catch (Exception ex)
            {
                Log.Exception($"{client.GetType().Name} has thrown exception", ex);
                return default(T);
            }
            return response.Data;
        }

        /// <summary>
        /// Marks the method's own validation failures, which are logged as plain messages rather
        /// than as exceptions raised by the client or by Retry.
        /// </summary>
        protected class ASLRequestException : Exception
        {
            public ASLRequestException(string message) : base(message)
            {
            }
        }

        /// <summary>
        /// All ids go in one request, e.g. [3,7] is sent as "3,7", but only ProdPlaceIDs of the
        /// first returned element is read; "12,15" yields [12,15]. A non-numeric part makes
        /// int.Parse throw, which is caught and gives an empty list.
        /// </summary>
        public List<int> GetPPIdsFromOses(List<int> OsIds)
        {
            if (OsIds == null || !OsIds.Any())
            {
                return new List<int>();
            }

            try
            {
                var osCollections = Retry.Get(new ASL.Client.OperatorStationInfoClient(aslUrl, string.Join(",", OsIds))).Data;
                if (osCollections != null && osCollections.Count > 0)
                {
                    if (!string.IsNullOrEmpty(osCollections[0].ProdPlaceIDs))
                    {
                        return osCollections[0].ProdPlaceIDs.Split(',').Select(s => int.Parse(s)).ToList();
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Exception("Error fetching data from BaseClient.", ex);
            }
            return new List<int>();
        }

        /// <summary>
        /// Requests with "0" and searches Data[0].OperatorStations for the one station owning the
        /// prod place. No match gives null from SingleOrDefault and the dereference throws; two
        /// matches make SingleOrDefault throw. Both cases are caught, so 0 means not found or
        /// failed.
        /// </summary>
        public int GetOperatorStationIdFromProdplaceId(int prodplaceId)
        {
            try
            {
                return Retry.Get(new ASL.Client.OperatorStationInfoClient(aslUrl, "0")).Data[0].OperatorStations.SingleOrDefault(os => os.ProdPlaces.Any(pp => pp.ProdPlaceID == prodplaceId)).OperatorStationID;
            }
            catch (Exception ex)
            {
                Log.Exception("Error fetching data from BaseClient.", ex);
            }
            return 0;
        }
        /// <summary>
        /// Finds the station by id and returns its first prod place id; a missing station or one
        /// with no prod places throws on dereference and ends in 0.
        /// </summary>
        public int GetProdplaceIdFromOperatorStationId(int operatorStationId)
        {
            try
            {
                return Retry.Get(new ASL.Client.OperatorStationInfoClient(aslUrl, "0")).Data[0].OperatorStations.SingleOrDefault(os => os.OperatorStationID == operatorStationId).ProdPlaces.FirstOrDefault().ProdPlaceID;
            }
            catch (Exception ex)
            {
                Log.Exception("Error fetching data from BaseClient.", ex);
            }
            return 0;
        }

        /// <summary>
        /// No catch here, so exceptions reach the caller; a null response or null Data returns null
        /// rather than an empty sequence.
        /// </summary>
        public IEnumerable<int> GetProdPlacesByOrderId(int orderId)
        {
            var stats =
                new ASL.Client.Article.ProductChangeoverClient(aslUrl, new ASL.Client.DataFilter("All",
                    orderNr: orderId.ToString())).Fetch();
            return stats?.Data?.ConvertAll(changeover => changeover.ProdPlace_Id);
        }

        public string GetVersion()
        {
            try
            {
                return Retry.Get(new ASL.Client.ASLVersionClient(aslUrl))?.Data?.CurrentVersion.ToString() ?? "";
            }
            catch (Exception ex)
            {
                Log.Exception("Error fetching data from BaseClient.", ex);
            }
            return string.Empty;
        }

        /// <summary>
        /// True only for a non-null, successful response holding at least one item.
        /// </summary>
        public bool IsResponseSuccessNonEmpty<T>(ASL.Abstract.ServiceResponse<List<T>> r)
        {
            return r != null && r.ResponseInfo.IsSuccess && r.Data != null && r.Data.Count > 0;
        }

        public string GetDbServerName()
        {
            try
            {
                // A null response makes .Data throw, which is caught, so both that case and null
                // Data give an empty string.
                var versionInfo = Retry.Get(new ASL.Client.ASLVersionClient(aslUrl)).Data;
                return versionInfo == null ? "" : versionInfo.DBServerName;
            }
            catch (Exception ex)
            {
                Log.Exception("Error fetching data from BaseClient.", ex);
            }
            return string.Empty;
        }

        public string GetDbName()
        {
            try
            {
                // Issues its own version request, separate from GetDbServerName and GetVersion.
                var versionInfo = Retry.Get(new ASL.Client.ASLVersionClient(aslUrl)).Data;
                return versionInfo == null ? "" : versionInfo.DBName;
            }
            catch (Exception ex)
            {
                Log.Exception("Error fetching data from BaseClient.", ex);
            }
            return string.Empty;
        }

        public List<SiteNode> GetFactoryStructure()
        {
            var factoryStructureResponse = new ASL.Client.FactoryStructureClient(aslUrl).Fetch();
            // Null response, missing or unsuccessful ResponseInfo and null Data are all logged and
            // give an empty list; exceptions from Fetch or the mapper are not caught.
            if (factoryStructureResponse == null || factoryStructureResponse.ResponseInfo?.IsSuccess != true || factoryStructureResponse?.Data == null)
            {
                if (Log != null)
                {
                    Log.Error("ASL method FactoryStructure returned NULL with message: " +
                              factoryStructureResponse?.ResponseInfo?.Message);
                }
                return new List<SiteNode>();
            }
            return FactoryNodeMapper.Map(factoryStructureResponse.Data);
        }

        public string GetCurrentOrderLimitedPeriodString(int maxDaysDeep)
        {
            // Combines a maxDaysDeep-day duration with the current order using the "max"
            // combinator.
            return ASL.Client.ASLPeriodFactory.Combined("max", ASL.Client.ASLPeriodFactory.Duration(ASL.Client.ASLPeriodTimeUnit.Day, maxDaysDeep), ASL.Abstract.ASLPeriod.CurrentOrder);
        }

        public string GetLast5MinPeriodString()
        {
            return ASL.Client.ASLPeriodFactory.Duration(ASL.Client.ASLPeriodTimeUnit.Minute, 5);
        }

        public string GetQueryPeriodString(QueryPeriod period)
        {
            return period.ToString();
        }

        public string GetLast1SecondPeriodString()
        {
            return ASL.Client.ASLPeriodFactory.Duration(ASL.Client.ASLPeriodTimeUnit.Second, 1);
        }

        public string GetLastXHoursPeriodString(int hours)
        {
            return ASL.Client.ASLPeriodFactory.Duration(ASL.Client.ASLPeriodTimeUnit.Hour, hours);
        }

        public string GetLastXTotalHoursPeriodString(DateTime now, int hours)
        {
            // Both ends are pushed to the next full hour. For now 14:25:30 and hours 3, start is
            // 11:25:30 + 35 min − 30 s = 12:00:00 and end is 15:00:00. At exactly 14:00:00 the
            // 60-minute step still moves end to 15:00:00. Milliseconds are not cleared.
            DateTime? startTime = now.AddHours(-hours).AddMinutes(60 - now.Minute).AddSeconds(-now.Second);
            DateTime? endTime = now.AddMinutes(60 - now.Minute).AddSeconds(-now.Second);
            return ASL.Client.ASLPeriodFactory.Range(startTime, endTime);
        }

        public string GetPeriodLimitedByActiveOrders(string period, bool isMultipleOrders)
        {
            // True selects CurrentOrder and false selects CurrentOrdersForEachProdPlace.
            return ASL.Client.ASLPeriodFactory.Combined("max", period, isMultipleOrders
                ? ASL.Abstract.ASLPeriod.CurrentOrder
                : ASL.Abstract.ASLPeriod.CurrentOrdersForEachProdPlace);
        }

        public List<ProdPlaceStatus> GetProdPlaceStatus(int prodplaceId, string language)
        {
            // Wraps the single id in a list so both overloads share one request path.
            return GetProdPlaceStatus(new List<int> { prodplaceId }, language);
        }

        public List<ProdPlaceStatus> GetProdPlaceStatus(List<int> prodplaceIds, string language)
        {
            // Ids are joined with commas into one request; language is passed to Retry.Get
            // alongside the client, and null Data from ?. is handed straight to the mapper.
            // Nothing here catches exceptions.
            return
                ProdPlaceStatusMapper.Map(
                    Retry.Get(new ASL.Client.ProdPlaceStatusClient(aslUrl, prodplaceIds.JoinStr(","), true, 15), language)?.Data);
        }

        /// <summary>
        /// Only these two values are handled by RequestAslClient; any other reaches its default
        /// branch.
        /// </summary>
        protected enum HttpMethod
        {
            Get,
            Post
        }
    }
}
