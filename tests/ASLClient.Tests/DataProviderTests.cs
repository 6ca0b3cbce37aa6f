/*
 * Tests AslDataProvider, which answers report calls from a cache and fetches misses in the
 * background, with a ReportClient reporting whether anything is pending. A first Get returns null
 * and queues a request; once IsDataReady is true, the same call is served from the cache, which is
 * the pattern Load wraps. The tests also cover the request-tracking flag, a provider cut off from
 * the service, and an unsuccessful answer that is fetched again instead of kept.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using ASL.Client;
using ASL.Services.Services.OEE;
using BRATAFEN.BL.Common.Classes;
using BRATAFEN.BL.Common.Classes.Report;
using Newtonsoft.Json.Linq;
using Translation;
using Xunit;

namespace ASLClient.Tests
{
    public class DataProviderTests
    {
        static readonly DateRange Whole = new DateRange { FromDate = new DateTime(2024, 5, 1), ToDate = new DateTime(2024, 5, 8) };
        static readonly string Plain = ASLPeriodFactory.Range(Whole.FromDate, Whole.ToDate);

        static object Oee(int pp, string period, double oee) => new { ProdPlace_Id = pp, Period = period, OEE = oee };

        static (AslDataProvider, ReportClient) Provider(TestService service)
        {
            var provider = new AslDataProvider(AxLog.Logger("F1", false), Whole, new GlobalizationInfo { Language = "de-DE" });
            return (provider, new ReportClient(service.Url, new ReportSelection(), provider, null));
        }

        /// <summary>Calls the getter, waits until the provider has nothing pending, and calls it again.</summary>
        internal static T Load<T>(ReportClient report, Func<T> get)
        {
            get();
            Wait(report);
            return get();
        }

        /// <summary>
        /// Polls every 5 ms for at most 5 s and returns either way, so a stuck fetch shows up as a
        /// failed assertion rather than a hang.
        /// </summary>
        static void Wait(ReportClient report)
        {
            var watch = Stopwatch.StartNew();
            while (!report.IsDataReady() && watch.ElapsedMilliseconds < 5000) Thread.Sleep(5);
        }

        [Fact]
        public void F1_ProviderFetchesInBackgroundThenServesItsCache()
        {
            var logo = new byte[] { 1, 2, 3 };
            using (var service = new TestService(new
            {
                OEE = new[] { Oee(1, Plain, 0.5), Oee(2, Plain, 0.7), Oee(1, "Cross|Period=" + Plain, 0.9), Oee(3, Plain, 0.1) },
                Logo = new[] { new { Content = Convert.ToBase64String(logo) } }
            }))
            {
                var (provider, report) = Provider(service);
                // The period-taking delegate lets the provider build a client for any range. For
                // the "1,2" list, the Plain records give OEE 0.5 and 0.7, while place 3 is left
                // out.
                AslDataProvider.getClientWithPeriodDelegate<List<OEEDTO>> oee = p => new OEEClient(service.Url.Value, "1,2", p, 0);

                Assert.Null(provider.Get(oee, false));
                Assert.False(report.IsDataReady());
                Assert.Equal(new double?[] { 0.5, 0.7 }, Load(report, () => provider.Get(oee, false)).Select(o => o.OEE));
                // Passing true selects the record whose period carries the Cross prefix, here 0.9.
                // GetWithPeriod for the whole range then answers from the same cache with no wait.
                Assert.Equal(0.9, Load(report, () => provider.Get(oee, true)).Single().OEE);
                Assert.Equal(2, provider.GetWithPeriod(oee, Whole, false).Count);
                Assert.Equal(0.9, provider.GetWithPeriod(oee, Whole, true).Single().OEE);
                Assert.Equal(2, Load(report, () => provider.Get(() => new OEEClient(service.Url.Value, "1,2", Plain, 0))).Count);

                using (var stream = new MemoryStream())
                {
                    Load(report, report.GetCustomerLogo).CopyTo(stream);
                    Assert.Equal(logo, stream.ToArray());
                }

                // Cached calls count no request; a new URL does.
                report.InitCheckForNewAslRequests();
                provider.Get(oee, false);
                Assert.False(report.HasAslRequested());
                report.InitCheckForNewAslRequests();
                // A one-day range at the end of the week is a new URL, so it starts a request,
                // returns no records and sets HasAslRequested.
                Assert.Empty(Load(report, () => provider.GetWithPeriod(oee, new DateRange { FromDate = Whole.ToDate, ToDate = Whole.ToDate }, false)));
                Assert.True(report.HasAslRequested());

                // Cut off from the service: misses stay null and start nothing; the cache still serves.
                report.DisconnectProviderFromAsl();
                // After disconnecting, a client for place 3 misses the cache and returns null
                // without queuing anything, so IsDataReady stays true.
                Assert.Null(provider.Get(() => new OEEClient(service.Url.Value, "3", Plain, 0)));
                Assert.True(report.IsDataReady());
                Assert.Equal(2, provider.Get(oee, false).Count);
            }
        }

        [Fact]
        public void ProviderReleasesUnsuccessfulAnswersAndFetchesThemAgain()
        {
            using (var service = new TestService(new { Other = new object[0] }))
            {
                var (provider, report) = Provider(service);
                AslDataProvider.getClientDelegate<List<OEEDTO>> oee = () => new OEEClient(service.Url.Value, "1", Plain, 0);
                // The server has no OEE route yet, so the answer is unsuccessful and even after
                // the wait the result is null.
                Assert.Null(Load(report, () => provider.Get(oee)));
                Wait(report);

                // Adding records under SyncRoot changes what the server serves. The next Get
                // fetches again and returns 0.4, which shows the failed answer was not cached.
                lock (service.Server.SyncRoot) service.Server.Data["OEE"] = JArray.FromObject(new[] { Oee(1, Plain, 0.4) });
                report.InitCheckForNewAslRequests();
                Assert.Equal(0.4, Load(report, () => provider.Get(oee)).Single().OEE);
                Assert.True(report.HasAslRequested());
            }
        }
    }
}
