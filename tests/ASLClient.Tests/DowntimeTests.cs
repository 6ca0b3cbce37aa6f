/*
 * Tests DTOClient, DTO2Client and DowntimeTypeClient against a TestService whose request lines all
 * go to one shared log. Downtime records built by Dto are served under a single route. Each
 * assertion traces which places, coding state, types and periods a call selects, and several check
 * the query text, such as Period and DtoType, in the unescaped log. Further tests cover
 * attachments, uncoded counts, andon messages, place status, downtime types, the fallbacks when
 * the server has no data or is gone, and how raw records map to zoned times and flags.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using ASL.Services.Services.Attachments;
using BRATAFEN.BL.Common.Classes;
using Newtonsoft.Json.Linq;
using NodaTime;
using Xunit;

namespace ASLClient.Tests
{
    public class DowntimeTests
    {
        private const string Route = "DowntimeOccasionDetailed";
        /// <summary>
        /// Serve attaches this writer to each server, so one log gathers the requests of every
        /// service a test starts.
        /// </summary>
        private readonly StringWriter log = new RequestLog();

        /// <summary>The request lines the server has seen, unescaped.</summary>
        private string Log => Uri.UnescapeDataString(log.ToString());

        private TestService Serve(object data)
        {
            var service = new TestService(data);
            service.Server.Log = log;
            return service;
        }

        /// <summary>A downtime record; DtoType (not a DTO field) marks it coded when it has a type.</summary>
        private static object Dto(long id, int pp, int? type, string begin = "2024-05-02T09:00:00", string end = null) => new
        {
            DTOccasion_Id = id, ProdPlace_Id = pp, DTType_Id = type, DTTypeName = "T" + type, DTTypeNameLocalized = "L" + type,
            DtoType = type == null ? 0 : 1, BeginTime = begin, EndTime = end, TimeZone = "Europe/Berlin", MaintSysToBeExported = " 1 "
        };

        /// <summary>
        /// Wraps records under the detailed-downtime route name, which the Records calls and log
        /// checks below also use.
        /// </summary>
        private static object Dtos(params object[] dtos) => new Dictionary<string, object> { [Route] = dtos };

        private static List<int> Ids(IEnumerable<DtoDetailed> dtos) => dtos.Select(d => d.DtOccasion_Id).ToList();

        /// <summary>
        /// Builds a local Berlin clock hour. The logged periods show it as local time, e.g. Z(8)
        /// appears as T08:00:00.
        /// </summary>
        private static ZonedDateTime Z(int hour) => new LocalDateTime(2024, 5, 2, hour, 0).InZoneLeniently(DateTimeZoneProviders.Tzdb["Europe/Berlin"]);

        private static List<int> L(params int[] ids) => ids.ToList();

        [Fact]
        public void C1_DowntimeListsByFilter()
        {
            using (var service = Serve(Dtos(Dto(1, 1, 3), Dto(2, 1, 5), Dto(3, 2, 3), Dto(4, 2, null), Dto(5, 3, 3), Dto(6, 1, null))))
            {
                var client = new DTOClient(service.Url);
                // With coded set to false, only uncoded records at places 1 and 2 come back, ids 4
                // and 6. With true for place 1, the coded ids 1 and 2 come back.
                Assert.Equal(L(4, 6), Ids(client.GetDTOs(L(1, 2), new DTOFilter(), 0, "en", false)));
                Assert.Equal(L(1, 2), Ids(client.GetDTOs(1, new DTOFilter(), 0, "en", true)));
                var include = new DTOCodedFilter { IsInclude = true, FilteredDttypeIds = L(3), DtFrom = Z(8), DtTo = Z(12) };
                // Include mode keeps type 3 at places 1 and 2, giving ids 1 and 3; id 5 is at
                // place 3. The period is sent as a local range from 08:00 to 12:00.
                Assert.Equal(L(1, 3), Ids(client.GetDTOs(L(1, 2), include, 0, "en", true)));
                Assert.Contains("Period=range(2024-05-02T08:00:00;2024-05-02T12:00:00)", Log);
                var exclude = new DTOCodedFilter { IsInclude = false, FilteredDttypeIds = L(3) };
                // Exclude mode drops type 3 at every place, leaving id 2, the only coded record of
                // another type.
                Assert.Equal(L(2), Ids(client.GetDTOs(L(1, 2, 3), exclude, 0, "en", true)));
                // For place 2, the flag value 1 selects the coded record 3 and the value 0 selects
                // the uncoded record 4.
                Assert.Equal(L(3), Ids(client.GetDTOsByPP(2, 1, 5, 0, "en")));
                Assert.Equal(L(4), Ids(client.GetDTOsByPP(2, 0, 5, 0, "en")));
                Assert.Empty(client.GetDTOs(new List<int>(), new DTOFilter(), 0, "en", false));
            }
        }

        [Fact]
        public void C2_DowntimeById()
        {
            using (var service = Serve(Dtos(Dto(1, 1, 3), Dto(2, 2, null))))
            {
                var client = new DTOClient(service.Url);
                var coded = client.GetDTOById(1, "en");
                Assert.Equal(1, coded.DtOccasion_Id);
                Assert.Equal("L3", coded.DTTypeNameLocalized);
                Assert.Equal(2, client.GetDTOById(2, "en").Prodplace_Id);
                Assert.Null(client.GetDTOById(99, "en"));
            }
        }

        [Fact]
        public void C3_DowntimesToCallback()
        {
            using (var service = Serve(Dtos(Dto(1, 1, 3), Dto(2, 1, 5), Dto(3, 2, null), Dto(4, 3, null))))
            {
                var client = new DTOClient(service.Url);
                var uncoded = new TaskCompletionSource<List<DtoDetailed>>();
                var coded = new TaskCompletionSource<List<DtoDetailed>>();
                // Results arrive through the callbacks, so each TaskCompletionSource turns them
                // into a task the test can wait on for up to 5 s. The coded call filters on type 5
                // and yields only id 2. The uncoded call yields id 3, because id 4 is at place 3.
                client.GetUncodedDTOsAsync(L(1, 2), new DTOFilter(), 0, r => uncoded.SetResult(r));
                client.GetСodedDTOsAsync(L(1, 2), new DTOCodedFilter { DTTypeId = 5 }, 0, r => coded.SetResult(r));
                Assert.True(Task.WaitAll(new Task[] { uncoded.Task, coded.Task }, 5000));
                Assert.Equal(L(3), Ids(uncoded.Task.Result));
                Assert.Equal(L(2), Ids(coded.Task.Result));
            }
        }

        [Fact]
        public void C4_CodedThenUncodedAfterSplitTime()
        {
            using (var service = Serve(Dtos(Dto(3, 1, null), Dto(1, 1, 3), Dto(2, 1, 5), Dto(4, 2, 3))))
            {
                // Place 1's coded records 1 and 2 come before its uncoded record 3, although the
                // server holds 3 first. Record 4 is at place 2.
                Assert.Equal(L(1, 2, 3), Ids(new DTOClient(service.Url).GetDtosAfterSplitTimeByPP(1, Z(8))));
                var requests = Log.Split('\n').Where(l => l.Contains(Route)).ToList();
                // Exactly two requests are made: coded (DtoType=1) first, then uncoded
                // (DtoType=0). Each is open-ended from 08:00 and capped by RecordCount=10.
                Assert.Equal(2, requests.Count);
                Assert.All(requests, r => Assert.Contains("Period=range(2024-05-02T08:00:00;)", r));
                Assert.All(requests, r => Assert.Contains("RecordCount=10", r));
                Assert.Contains("DtoType=1", requests[0]);
                Assert.Contains("DtoType=0", requests[1]);
            }
        }

        [Fact]
        public void C5_RefreshDTOs()
        {
            using (var service = Serve(Dtos(Dto(1, 1, 3), Dto(2, 2, null))))
            {
                var client = new DTOClient(service.Url);
                var filter = new DTOFilter();
                // The nonzero argument keeps the answer cached. Record 3, added afterwards, stays
                // hidden until RefreshDTOs is called with the same places and the same filter.
                Assert.Equal(L(2), Ids(client.GetDTOs(L(1, 2), filter, 60, "en", false)));
                service.Records(Route).Add(JObject.FromObject(Dto(3, 1, null)));
                client.RefreshDTOs(L(1, 2), new DTOCodedFilter()); // another filter names another request
                Assert.Equal(L(2), Ids(client.GetDTOs(L(1, 2), filter, 60, "en", false)));
                client.RefreshDTOs(L(1, 2), filter);
                Assert.Equal(L(2, 3), Ids(client.GetDTOs(L(1, 2), filter, 60, "en", false)));
            }
        }

        /// <summary>
        /// Encodes the text as UTF-8 Base64, the form the attachment routes serve; C7 decodes it
        /// back.
        /// </summary>
        private static object Attachment(long id, long dto, string text = null) =>
            new { Attachment_Id = id, DTOccasion_Id = dto, FileType_Id = 2, Attachment = Convert.ToBase64String(Encoding.UTF8.GetBytes(text ?? "")) };

        [Fact]
        public void C6_AttachmentLists()
        {
            var list = new[] { Attachment(10, 1), Attachment(11, 1), Attachment(12, 2), Attachment(13, 3) };
            using (var service = Serve(new { AttachmentListForDTO = list }))
            {
                var client = new DTOClient(service.Url);
                Assert.Equal(new long[] { 10, 11 }, client.GetDTOAttachments(1).Select(a => a.Attachment_Id));
                Assert.Equal(new long[] { 10, 11, 12 }, client.GetDTOsAttachments(new long[] { 1, 2 }).Select(a => a.Attachment_Id));
                // An empty id list still sends a request, carrying DTOccasion_Id=0, and yields an
                // empty list.
                Assert.Empty(client.GetDTOsAttachments(new long[0]));
                Assert.Contains("DTOccasion_Id=0", Log);
            }
        }

        [Fact]
        public void C7_AttachmentContents()
        {
            using (var service = Serve(new { Attachment = new[] { Attachment(10, 1, "photo"), Attachment(11, 2, "note") } }))
            {
                var client = new DTOClient(service.Url);
                var one = client.GetAttachmentData(new AttachInfo { Attachment_Id = 11 });
                Assert.Equal("note", Encoding.UTF8.GetString(one.Attachment));
                Assert.Equal(2, one.DTOccasion_Id);
                // An unknown id gives null. The batch call returns contents in the order the ids
                // were asked for.
                Assert.Null(client.GetAttachmentData(new AttachInfo { Attachment_Id = 99 }));
                var both = client.GetAttachmentsData(new[] { new AttachmentInfoDTO { Attachment_Id = 10 }, new AttachmentInfoDTO { Attachment_Id = 11 } });
                Assert.Equal(new[] { "photo", "note" }, both.Select(a => Encoding.UTF8.GetString(a.Attachment)));
            }
        }

        [Fact]
        public void C8_UncodedCountsPerPlace()
        {
            var counts = new[] { new { ProdPlace_Id = 1, Count = 4L }, new { ProdPlace_Id = 2, Count = 0L }, new { ProdPlace_Id = 3, Count = 9L } };
            using (var service = Serve(new { UncodedDTOCount = counts }))
            {
                var result = new DTOClient(service.Url).GetUncodedCountData(L(1, 2, 7));
                // Only places that were both asked for and present in the data appear. Place 3 was
                // not asked for and place 7 has no record, while place 2 is kept with a count of
                // 0.
                Assert.Equal(new Dictionary<int, long> { [1] = 4, [2] = 0 }, result);
            }
        }

        [Fact]
        public void C9_SendAndon()
        {
            using (var service = Serve(new { }))
            {
                var client = new DTOClient(service.Url);
                // The stored KeepRunning is the opposite of the bool passed in. Time is written as
                // local clock time without an offset.
                client.SendAndon(1, 7, true, "stop line", new DateTime(2024, 5, 2, 9, 30, 0));
                client.SendAndon(2, 8, false, "call", new DateTime(2024, 5, 2, 10, 0, 0));
                var andons = service.Records("Andon");
                Assert.Equal(2, andons.Count);
                Assert.Equal(new[] { 1, 7 }, new[] { (int)andons[0]["ProdPlace_Id"], (int)andons[0]["User_Id"] });
                Assert.Equal("stop line", (string)andons[0]["Text"]);
                Assert.Equal("2024-05-02T09:30:00", (string)andons[0]["Time"]);
                Assert.False((bool)andons[0]["KeepRunning"]);
                Assert.True((bool)andons[1]["KeepRunning"]);
            }
        }

        [Fact]
        public void C10_PlaceStatusWithOpenManualDowntime()
        {
            var data = new
            {
                ProdPlaceStatus = new[] { new { ProdPlace_Id = 1, Status = 2, Color = "red" }, new { ProdPlace_Id = 2, Status = 1, Color = "green" } },
                LastDTOsWithCSFields = new[]
                {
                    new { ProdPlace_Id = 1, Manual = true, EndTime = (string)null },
                    new { ProdPlace_Id = 2, Manual = true, EndTime = "2024-05-02T09:00:00" }
                }
            };
            using (var service = Serve(data))
            {
                var result = new DTO2Client(service.Url).GetData(L(1, 2, 3), "en");
                // Place 3 has no status, so its entry is null. HasMdt is true only for place 1,
                // whose manual downtime has no end time.
                Assert.Equal(new[] { 2, 1 }, new[] { result.ProdPlaceStatus[1].Status, result.ProdPlaceStatus[2].Status });
                Assert.Equal("red", result.ProdPlaceStatus[1].Color);
                Assert.Null(result.ProdPlaceStatus[3]);
                Assert.Equal(new[] { true, false, false }, new[] { result.HasMdt[1], result.HasMdt[2], result.HasMdt[3] });
            }
            using (var service = Serve(data))
            {
                // The service answers only after the 4 s wait: the result stays as it was returned.
                ProdPlaceAndMdtStatus late;
                // Holding SyncRoot stalls the server while GetData runs, so the entries it returns
                // fall back to null status and false HasMdt.
                lock (service.Server.SyncRoot)
                    late = new DTO2Client(service.Url).GetData(L(1, 2), "en");
                System.Threading.Thread.Sleep(1000);
                Assert.Null(late.ProdPlaceStatus[1]);
                Assert.False(late.HasMdt[1]);
            }
        }

        private static object Types(int pp, string locale, params string[] names) =>
            new { ProdPlace_Id = pp, Locale = locale, DowntimeTypes = names.Select((n, i) => new { Id = pp * 10 + i, Name = n }).ToArray() };

        [Fact]
        public void C11_MostUsedDowntimeTypes()
        {
            var data = new
            {
                DTTypesWithMostFrequencyFiltered = new[]
                {
                    Types(1, "de", "Rüsten", "Störung"), Types(1, "en", "Setup", "Failure"), Types(2, "de", "Pause"), Types(3, "de", "Wartung")
                }
            };
            using (var service = Serve(data))
            {
                var client = new DowntimeTypeClient(service.Url, AxLog.Logger("DowntimeTests", true));
                // Expects only the German entries for places 1 and 2, in record order, with ids
                // from Types (place × 10 + position). The period ends at the given noon and starts
                // eight hours earlier.
                var types = client.GetMostUsedDowntimeTypes(L(1, 2), 4, 8, 5, L(1, 2), "de", 0, new DateTime(2024, 5, 2, 12, 0, 0)).ToList();
                Assert.Equal(new[] { "Rüsten", "Störung", "Pause" }, types.Select(t => t.Name));
                Assert.Equal(new[] { 10, 11, 20 }, types.Select(t => t.Id));
                Assert.Contains("Period=range(2024-05-02T04:00:00;2024-05-02T12:00:00)", Log);
            }
        }

        [Fact]
        public void C12_ChangeOverTypes()
        {
            var types = new[]
            {
                new { DTType_Id = 1, DTTypeName = "Setup", DTTypeGroupName = (string)null, ChangeOver = 1 },
                new { DTType_Id = 2, DTTypeName = "Cleaning", DTTypeGroupName = "Changeover", ChangeOver = 1 },
                new { DTType_Id = 3, DTTypeName = "Failure", DTTypeGroupName = "Technical", ChangeOver = 0 }
            };
            using (var service = Serve(new { DTType = types }))
            {
                var result = new DowntimeTypeClient(service.Url, AxLog.Logger("DowntimeTests", true)).GetChangeOverTypesData();
                // Only types with ChangeOver 1 are returned, and a missing group name becomes
                // c_Uncoded.
                Assert.Equal(new int?[] { 1, 2 }, result.Select(t => t.DTType_Id));
                Assert.Equal(new[] { "c_Uncoded", "Changeover" }, result.Select(t => t.DTTypeGroupName));
            }
        }

        [Fact]
        public void FailedRequests_GiveEmptyNullOrThrow()
        {
            DTOClient client;
            DowntimeTypeClient types;
            using (var service = Serve(new { }))
            {
                client = new DTOClient(service.Url);
                // The server has no records for any route, so lists come back empty, lookups null,
                // and status entries null or false. A null second argument to
                // GetMostUsedDowntimeTypes throws ArgumentNullException.
                Assert.Empty(client.GetDTOs(L(1, 2), new DTOFilter(), 0, "en", false));
                Assert.Null(client.GetDTOById(1, "en"));
                Assert.Empty(client.GetDTOsAttachments(new long[] { 1 }));
                Assert.Null(client.GetAttachmentData(new AttachInfo { Attachment_Id = 1 }));
                var status = new DTO2Client(service.Url).GetData(L(1));
                Assert.Null(status.ProdPlaceStatus[1]);
                Assert.False(status.HasMdt[1]);
                types = new DowntimeTypeClient(service.Url, AxLog.Logger("DowntimeTests", true));
                Assert.Empty(types.GetChangeOverTypesData());
                Assert.Throws<ArgumentNullException>(() => types.GetMostUsedDowntimeTypes(L(1), null, 1, 1, L(), "de", 0, DateTime.Now));
            }
            // No server: every attempt throws, so Retry gives no response at all.
            Assert.Empty(client.GetDTOs(L(1), new DTOFilter(), 0, "en", false));
            Assert.Empty(types.GetChangeOverTypesData());
            Assert.Empty(client.GetDtosAfterSplitTimeByPP(1, Z(8)));
        }

        [Fact]
        public void PeriodStrings_AllWithoutBoundsDefaultStartWithOnlyAnEnd()
        {
            using (var service = Serve(Dtos(Dto(1, 1, 3))))
            {
                var client = new DTOClient(service.Url);
                // Without bounds the period is sent as All. With only an end, the start becomes
                // the minimum DateTime. With only a start, the range is left open at the end.
                client.GetDTOs(L(1), new DTOFilter(), 0, "en", true);
                client.GetDTOs(L(1), new DTOFilter { DtTo = Z(12) }, 0, "en", true);
                client.GetDTOs(L(1), new DTOFilter { DtFrom = Z(8) }, 0, "en", true);
                Assert.Contains("Period=All&", Log);
                Assert.Contains("Period=range(0001-01-01T00:00:00;2024-05-02T12:00:00)", Log);
                Assert.Contains("Period=range(2024-05-02T08:00:00;)", Log);
            }
        }

        [Fact]
        public void DowntimeMapper_UncodedNamesZonesOpenEndAndExportFlag()
        {
            var dtos = new[]
            {
                new { DTOccasion_Id = 1, DTType_Id = (int?)null, DTTypeName = "x", BeginTime = "2024-01-15T09:00:00", EndTime = "2024-01-15T09:30:00", TimeZone = "W. Europe Standard Time", MaintSysToBeExported = " 1 " },
                new { DTOccasion_Id = 2, DTType_Id = (int?)7, DTTypeName = "Setup", BeginTime = (string)null, EndTime = (string)null, TimeZone = (string)null, MaintSysToBeExported = (string)null }
            };
            using (var service = Serve(Dtos(dtos)))
            {
                var result = new DTOClient(service.Url).GetDTOs(L(1), new DTOFilter(), 0, "en", false);
                // An uncoded record gets c_Uncoded as both its name and its localized name,
                // replacing the served "x".
                Assert.Equal(new[] { "c_Uncoded", "Setup" }, result.Select(d => d.DTTypeName));
                Assert.Equal("c_Uncoded", result[0].DTTypeNameLocalized);
                // The Windows zone name maps to Europe/Berlin, so 09:00 local time in winter is
                // 08:00 UTC. The padded " 1 " export flag sets both IsConfirmedByAxs and
                // MaintSysToBeExported.
                Assert.Equal("Europe/Berlin", result[0].FromDate.Zone.Id);
                Assert.Equal(Instant.FromUtc(2024, 1, 15, 8, 0), result[0].FromDate.ToInstant());
                Assert.True(result[0].IsConfirmedByAxs && result[0].MaintSysToBeExported);
                // With no zone and no begin time, the record is in UTC, starts within a minute of
                // now, has no end, and has both flags false.
                Assert.Equal(DateTimeZone.Utc, result[1].FromDate.Zone);
                Assert.InRange((SystemClock.Instance.GetCurrentInstant() - result[1].FromDate.ToInstant()).TotalSeconds, 0, 60);
                Assert.False(result[1].IsConfirmedByAxs || result[1].MaintSysToBeExported || result[1].ToDate.HasValue);
            }
        }
    }
}
