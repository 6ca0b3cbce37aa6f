/*
 * Reads which order characteristic (CS) fields an operator station uses, and its historical CS
 * values, from ASL. Methods keyed by production place first resolve the operator station id and
 * then work with that id. Both fetches chain As<T>, a logging handler for each failure stage, and
 * GetSingleListItem to pick the entry for the requested station. A null result gives an empty list
 * or array instead of an error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ASL.Client;
using ASL.Services.Services.OrderCs;
using BRATAFEN.BL.Common.Classes;
using BRATAFEN.BL.Common.Extensions;
using BRATAFEN.Data.Entities;
using CSValue = BRATAFEN.BL.Common.Classes.CSValue;

namespace ASLClient
{
  public class ExtendedOrderAttributesClient : BaseClient
  {

    public ExtendedOrderAttributesClient(AslUrl aslUrl) : base(aslUrl)
    {
    }
    /// <summary>
    /// Returns a factory instead of a client. The station id is resolved once, and each call builds
    /// a new OrdersCsHistoryClient that passes the given int as the third argument.
    /// </summary>
    public Func<int, OrdersCsHistoryClient> GetOrderCsValues(int prodplaceId)
    {
      var operatorStationId = GetOperatorStationIdFromProdplaceId(prodplaceId);
      return ((refresh) => new OrdersCsHistoryClient(aslUrl, operatorStationId, refresh));
    }
    public IEnumerable<MachineInfoConfigFields> GetUsedCsValuesByProdplace(int prodplaceId, int numberOfFields, int maxAge = 0)
    {
      var operatorStationId = GetOperatorStationIdFromProdplaceId(prodplaceId);
      return GetUsedCsFields(operatorStationId, numberOfFields, maxAge);
    }

    public IEnumerable<MachineInfoConfigFields> GetUsedCsFields(int operatorStationId, int numberOfFields, int maxAge = 0)
    {
      string errPrefix = $"ASL OrdersCsUsageClient for OS {operatorStationId} ";

      // Each handler logs one failure stage with the station id prefix. GetSingleListItem keeps
      // the item whose OperatorStation_Id matches, and the result is checked for null below.
      var osData = new OrdersCsUsageClient(aslUrl, operatorStationId, maxAge)
                .As<OperatorStationUsedOrderCsDTO>()
                .OnRequestFailed(_ => Log.ErrorFormat(errPrefix + "can't request '{0}'", aslUrl))
                .OnGetResponseFailed(_ => Log.Error(errPrefix + "can't get response"))
                .OnNullData(_ => Log.Error(errPrefix + "no data returned at all"))
                .OnDataEmptyList(() => Log.Error(errPrefix + "returned empty list of data"))
                .OnSingleItemFailed(() => Log.Error(errPrefix + "found not single or none OS-specific related data"))
                .GetSingleListItem(a => a.OperatorStation_Id == operatorStationId);

      if (osData == null)
      {
        return new List<MachineInfoConfigFields>();
      }


      // Index i of UsedCS maps to CS1 + i, keeping only true flags, in order, up to
      // numberOfFields. For example, [true, false, true, true] with numberOfFields 2 yields CS1
      // and CS3. The sequence is evaluated lazily.
      return Enumerable.Range(0, osData.UsedCS.Length)
        .Where(i => osData.UsedCS[i])
        .Take(numberOfFields)
        .Select(i => MachineInfoConfigFields.CS1 + i);
    }
    /// <summary>
    /// timeZoneId is set on every path and is null when no station data is found.
    /// </summary>
    public CSValue[] GetUsedCsValues(int operatorStationId, out string timeZoneId, int maxAge = 0)
    {
      string errPrefix = $"ASL OrdersCsHistoryClient for OS {operatorStationId} ";

      OrderCSHistoricalValuesDTO orderData = new OrdersCsHistoryClient(aslUrl, operatorStationId, maxAge)
                .As<OrderCSHistoricalValuesDTO>()
                .OnRequestFailed(_ => Log.ErrorFormat(errPrefix + "can't request '{0}'", aslUrl))
                .OnGetResponseFailed(_ => Log.Error(errPrefix + "can't get response"))
                .OnNullData(_ => Log.Error(errPrefix + "no data returned at all"))
                .OnDataEmptyList(() => Log.Error(errPrefix + "returned empty list of data"))
                .OnSingleItemFailed(() => Log.Error(errPrefix + "found not single or none OS-specific related data"))
                .GetSingleListItem(a => a.OperatorStation_Id == operatorStationId);

      if (orderData == null)
      {
        timeZoneId = null;
        return new CSValue[0];
      }

      timeZoneId = orderData.TimeZoneId;
      Log.Info("Trying to Fetch data for Order Id - " + orderData.CurrentOrder_Id + " from Orders_CS_History Table");
      // Values are mapped using the station's time zone from GetTZ, and a null mapper result
      // becomes an empty array.
      return ASLClient.Mapper.CSValueMapper.Map(orderData.Values, orderData.TimeZoneId.GetTZ()) ?? new CSValue[0];
    }
  }
}
