/*
 * Builds downtime-occasion requests for the ASL service and turns the returned records into domain
 * objects. Each downtime getter turns its inputs into a DTODetailedFilterBuilder and a period
 * string, wraps them in a DowntimeOccasionDetailedClient, sends it through Retry, and hands the
 * data to DtoDetailedMapper. The same request-then-map pattern covers attachment lists and
 * contents and uncoded-downtime counts per production place, and a post call sends an andon
 * signal. Callers treat a null response from Retry as no data, and only two methods catch
 * exceptions, logging them and returning null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ASL.Abstract;
using ASL.Abstract.Entities;
using ASL.Client;
using ASL.Client.ParameterBuilders;
using ASL.Services.Services.Andon;
using ASL.Services.Services.Attachments;
using ASL.Services.Services.DowntimeOccasion;
using ASL.Services.Services.OrderCs;
using Asl.Client.Auth;
using ASLClient.Mapper;
using BRATAFEN.BL.Common.Classes;
using BRATAFEN.Data.Entities;

namespace ASLClient
{
  public class DTOClient : BaseClient
  {
    public DTOClient(AslUrl aslUrl) : base(aslUrl)
    {
    }

    #region Get Downtimes

    /// <summary>
    /// Shared filter fields are copied straight across, while the type-id fields are read only when
    /// the filter is a DTOCodedFilter and otherwise stay null. FilteredDttypeIds goes to the
    /// include list when IsInclude is true and to the exclude list when false, never to both.
    /// dtoType is 1 for a coded filter and 0 otherwise.
    /// </summary>
    private DTODetailedFilterBuilder GetFilterBuilder(DTOFilter filter)
    {
      DTOCodedFilter codedFilter = filter as DTOCodedFilter;
      bool filterIsCoded = codedFilter != null;

      return new DTODetailedFilterBuilder
                                          {
                                            RecordCount = filter.MaxCount,
                                            OSId = filter.OSId,
                                            PPId = filter.PPId,
                                            DTTypeId = codedFilter?.DTTypeId,
                                            ExcludeDTTypeId = codedFilter?.ExcludeDTTypeId,
                                            IncludeDTTypeIds = filterIsCoded && codedFilter.IsInclude ? codedFilter.FilteredDttypeIds : null,
                                            ExcludeDTTypeIds = filterIsCoded && !codedFilter.IsInclude ? codedFilter.FilteredDttypeIds : null,
                                            ShowShort = filter.ExcludeShortStops,
                                            LongerThan = filter.LongerThan,
                                            ShorterThan = filter.ShorterThan,
                                            dtid = null,
                                            dtoType = filterIsCoded ? 1 : 0,
                                            CS1 = filter.CS1,
                                            CS2 = filter.CS2,
                                            CS3 = filter.CS3,
                                            CS4 = filter.CS4,
                                            CS5 = filter.CS5,
                                            CS6 = filter.CS6
                                          };
    }

    /// <summary>
    /// Returns null for an empty id list, and also when anything inside the try throws, including a
    /// null ppIds whose Count is read first. GetDTOs and GetDTOsAsync read that null as an empty
    /// result.
    /// </summary>
    private DowntimeOccasionDetailedClient GetDTOFilteredClient(List<int> ppIds, DTOFilter filter, int maxAgeSeconds, bool coded)
    {
      try
      {
        Log.Info($"{nameof(DTOClient)}.{nameof(GetDTOFilteredClient)}: Call : ppIds: {ppIds.Count}");

        var dtFilter = GetFilterBuilder(filter);
        // The coded argument overrides the dtoType that GetFilterBuilder derived from the filter's
        // runtime type, so a plain DTOFilter can still ask for coded downtimes.
        dtFilter.dtoType = coded ? 1 : 0;

        // Place ids are sent comma-joined, so [3, 7] becomes "3,7".
        return !ppIds.Any() ? null : new DowntimeOccasionDetailedClient(aslUrl, string.Join(",", ppIds), GetPeriod(filter), maxAgeSeconds, dtFilter);
      }
      catch (Exception ex)
      {
        Log.Exception("Error fetching data from DTOClient.", ex);
      }

      return null;
    }

    /// <summary>
    /// With neither bound set the period is "All". Otherwise a missing DtFrom becomes the type's
    /// default value, while a missing DtTo is passed as null.
    /// </summary>
    private string GetPeriod(DTOFilter filter) 
      => filter.DtFrom == null && filter.DtTo == null
        ? "All"
        : ASLPeriodFactory.Range(filter.DtFrom.GetValueOrDefault().ToDateTimeUnspecified(), filter.DtTo?.ToDateTimeUnspecified());

    private DowntimeOccasionDetailedClient GetDTOFilteredClient(int ppId, DTOFilter filter, int maxAgeSeconds, bool coded) => GetDTOFilteredClient(new List<int> {ppId}, filter, maxAgeSeconds, coded);

    public List<DtoDetailed> GetDTOs(List<int> loggedInPps, DTOFilter filter, int maxAgeSeconds, string language, bool coded)
    {
      var dtoDetailedClient = GetDTOFilteredClient(loggedInPps, filter, maxAgeSeconds, coded);
      if (dtoDetailedClient == null)
      {
        Log.Info($"{nameof(DTOClient)}.{nameof(GetDTOs)}: NULL Client");
        return new List<DtoDetailed>();
      }

      var dtos = Retry.Get(dtoDetailedClient, language)?.Data;
      Log.Info($"{nameof(DTOClient)}.{nameof(GetDTOs)}: result: {dtos?.Count ?? 0}");
      return DtoDetailedMapper.Map(dtos);
    }

    /// <summary>
    /// Clears Retry's cached entry for a client built from the same ids, period and filter. Here
    /// maxAge is 0 and dtoType follows the filter's runtime type.
    /// </summary>
    public void RefreshDTOs(List<int> prodplaceId, DTOFilter filter) => Retry.ClearCache(new DowntimeOccasionDetailedClient(aslUrl, string.Join(",", prodplaceId), GetPeriod(filter), 0, GetFilterBuilder(filter)));

    public List<DtoDetailed> GetDTOs(int ppId, DTOFilter filter, int maxAgeSeconds, string language, bool coded) => GetDTOs(new List<int> {ppId}, filter, maxAgeSeconds, language, coded);

    public delegate void AsyncGetCompletedEventHandler(List<DtoDetailed> result, Exception requestException);

    private void GetDTOsAsync(List<int> loggedInPps, DTOFilter filter, int maxAgeSeconds, Action<List<DtoDetailed>> callback, bool coded)
    {
      var dtoDetailedClient = GetDTOFilteredClient(loggedInPps, filter, maxAgeSeconds, coded);
      // With no client the callback gets an empty list, as GetDTOs returns.
      if (dtoDetailedClient == null)
      {
        callback(new List<DtoDetailed>());
        return;
      }

      // The mapper runs inside the async completion, and a null response passes null data to it.
      Retry.GetAsync(dtoDetailedClient, response => callback(DtoDetailedMapper.Map(response?.Data)));
    }

    public DtoDetailed GetDTOById(int dto_Id, string language)
    {
      try
      {
        // Looks up one record by dtid, with place list "0", period "All" and max age 0.
        var dtBuilder = new DTODetailedFilterBuilder { dtid = dto_Id, RecordCount = 1 };

        var dtos = Retry.Get(new DowntimeOccasionDetailedClient(aslUrl, "0", "All", 0, dtBuilder), language)?.Data;
        // An empty result makes dtos?[0] throw, and the catch below logs it and returns null.
        return DtoDetailedMapper.Map(dtos?[0]);
      }
      catch (Exception ex)
      {
        Log.Exception("Error fetching data from DTOClient.", ex);
      }

      return null;
    }

    public void GetUncodedDTOsAsync(List<int> loggedInOses, DTOFilter filter, int maxAgeSeconds, Action<List<DtoDetailed>> callback) => GetDTOsAsync(loggedInOses, filter, maxAgeSeconds, callback, false);

    /// <summary>
    /// Takes a DTOCodedFilter, so its type-id include and exclude settings reach the request along
    /// with dtoType 1.
    /// </summary>
    public void GetСodedDTOsAsync(List<int> loggedInOses, DTOCodedFilter filter, int maxAgeSeconds, Action<List<DtoDetailed>> callback) => GetDTOsAsync(loggedInOses, filter, maxAgeSeconds, callback, true);

    #endregion

    #region Get Downtimes By PP

    /// <summary>
    /// isCoded is passed through as dtoType and interval as the client's max-age argument, over the
    /// whole "All" period.
    /// </summary>
    public List<DtoDetailed> GetDTOsByPP(int ppId, int isCoded, int maxCount, int interval, string language)
    {
      DTODetailedFilterBuilder dtFilter = GetDtoFilterForPP(ppId, isCoded, maxCount);

      var dtoDetailedClient = new DowntimeOccasionDetailedClient(aslUrl, ppId.ToString(), "All", interval, dtFilter);
      var dtos = Retry.Get(dtoDetailedClient, language)?.Data;

      return DtoDetailedMapper.Map(dtos);
    }

    public List<DtoDetailed> GetDtosAfterSplitTimeByPP(int ppId, NodaTime.ZonedDateTime splitTime)
    {
      // Open-ended period that starts at splitTime.
      string period = ASLPeriodFactory.Range(splitTime.ToDateTimeUnspecified(), null);

      // Makes two uncached requests, coded (1) first and then uncoded (0), each capped at 10
      // records. It joins them in that order, so the result holds up to 20 entries.
      DTODetailedFilterBuilder dtFilter = GetDtoFilterForPP(ppId, 1, 10); // coded
      DowntimeOccasionDetailedClient dtoDetailedClient = new DowntimeOccasionDetailedClient(aslUrl, ppId.ToString(), period, 0, dtFilter);
      List<DtoDetailed> result = DtoDetailedMapper.Map(Retry.Get(dtoDetailedClient)?.Data);

      dtFilter = GetDtoFilterForPP(ppId, 0, 10); // uncoded
      dtoDetailedClient = new DowntimeOccasionDetailedClient(aslUrl, ppId.ToString(), period, 0, dtFilter);
      result.AddRange(DtoDetailedMapper.Map(Retry.Get(dtoDetailedClient)?.Data));

      return result;
    }

    /// <summary>
    /// ShowShort is always true here, and no type-id or CS filters are set.
    /// </summary>
    private DTODetailedFilterBuilder GetDtoFilterForPP(int ppId, int isCoded, int maxCount)
    {
      return new DTODetailedFilterBuilder
          {
              ShowShort = true,
              PPId = ppId,
              RecordCount = maxCount,
              dtoType = isCoded
          };
    }

    #endregion

    #region Attachments

    public List<AttachInfo> GetDTOAttachments(long dto_Id)
    {
      var attachmentsClient = new AttachmentListForDTOClient(aslUrl, dto_Id.ToString());
      var attachments = Retry.Get(attachmentsClient)?.Data;

      return AttachInfoMapper.Map(attachments);
    }

    public List<AttachInfo> GetDTOsAttachments(IEnumerable<long> dto_Ids)
    {
      // An empty id set is sent as "0" rather than an empty string.
      string ids = dto_Ids.Any() ? string.Join(",", dto_Ids) : "0";
      var attachmentsClient = new AttachmentListForDTOClient(aslUrl, ids);

      var attachments = Retry.Get(attachmentsClient)?.Data;
      return AttachInfoMapper.Map(attachments);
    }

    public AttachByteData GetAttachmentData(AttachInfo attachment)
    {
      var attachmentsClient = new AttachmentClient(aslUrl, attachment.Attachment_Id.ToString());
      var attachments = Retry.Get(attachmentsClient);

      // Only the first returned item is mapped, and no data maps from null.
      return AttachByteDataMapper.Map(attachments?.Data?.FirstOrDefault());
    }

    public List<AttachByteData> GetAttachmentsData(IEnumerable<AttachmentInfoDTO> attachments)
    {
      // All attachment ids go in one comma-joined request.
      var attachmentsClient = new AttachmentClient(aslUrl, string.Join(",", attachments.Select(a => a.Attachment_Id)));

      var attachmentsData = Retry.Get(attachmentsClient)?.Data;
      return AttachByteDataMapper.Map(attachmentsData);
    }

    #endregion

    public Dictionary<int, long> GetUncodedCountData(List<int> prodplaceIds)
    {
      var uccClient = new UncodedDTOCountClient(aslUrl, string.Join(",", prodplaceIds), 5);
      // The request URL is logged at debug level before the call.
      Log.DebugFormat("UncodedDTOCountClient URL = {0}", uccClient.URL);

      var response = Retry.Get(uccClient);
      // ToDictionary throws if a place id repeats; a failed request gives an empty dictionary.
      return response?.Data?.ToDictionary(a => a.ProdPlace_Id, a => a.Count) ?? new Dictionary<int, long>();
    }

    /// <summary>
    /// The client receives the negation of isDoStop, so a true argument is sent as false.
    /// </summary>
    public void SendAndon(int prodplaceId, int userId, bool isDoStop, string andonText, DateTime ppNow) => Retry.Post(new AndonClient(aslUrl, ppNow, !isDoStop, prodplaceId, userId, andonText));
  }
}
