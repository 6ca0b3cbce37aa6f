/*
 * Gathers per-production-place shop-floor figures from several ASL service clients and merges them
 * into one FOProdPlaceData per place. Each Get method builds a service client for a comma-joined
 * id list, fetches through Retry.Get or the fluent OrderInfoDetailedClient chain, and hands the
 * DTO list to a mapper. GetData calls these fetchers in turn. For each positive id it then picks
 * the matching entry from each list by place id and chooses between single-order and multi-order
 * info. GetDataByOses first turns operator station ids into place ids and then delegates to
 * GetData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ASL.Abstract;
using ASL.Abstract.Entities;
using ASL.Client;
using ASL.Services.Services.ChangeOver;
using ASL.Services.Services.DowntimeOccasion;
using ASL.Services.Services.OEE;
using ASL.Services.Services.OrderInfo;
using ASL.Services.Services.Pace;
using ASL.Services.Services.Speed;
using ASL.Services.Services.SpeedGoal;
using ASLClient.Mapper;
using BRATAFEN.BL.Common.Classes;
using BRATAFEN.BL.Common.Extensions;
namespace ASLClient {
	public class FOClient : BaseClient {
		public FOClient(AslUrl aslUrl) : base(aslUrl) { }

		/// <summary>
		/// Because of the null-conditional on Data, a null result from Retry.Get reaches the mapper
		/// as a null list instead of throwing here.
		/// </summary>
		public List<Oee> GetOee(List<int> prodplaceIds, string period, string language) {
			List<OEEDTO> oeeData = Retry.Get(new OEEClient(aslUrl, prodplaceIds.JoinStr(","), period, 60), language)?.Data;
			return OeeMapper.Map(oeeData);
		}

		public List<Speed> GetSpeedForLast5Min(List<int> prodplaceIds, string language) {
			List<SpeedDTO> data = Retry.Get(new SpeedClient(aslUrl, prodplaceIds.JoinStr(","), GetLast5MinPeriodString(), 15), language)?.Data;
			return SpeedMapper.Map(data);
		}

		public List<PaceWithGoal> GetPaceWithGoalForLast5Min(List<int> prodplaceIds, string language) {
			List<PaceWithGoalDTO> data = Retry.Get(new PaceWithGoalClient(
				aslUrl, prodplaceIds.JoinStr(","),
				GetLast5MinPeriodString(), 15
			), language)?.Data;
			return PaceWithGoalMapper.Map(data);
		}

		public List<DtoWithCS> GetDtoWithCSForLastSecond(List<int> prodplaceIds, string language) {
			List<DowntimeOccassionWithCSFieldsDTO> data =
				Retry.Get(new LastDTOsWithCSFieldsClient(aslUrl, prodplaceIds.JoinStr(","), GetLast1SecondPeriodString(), 1, 5), language)?.Data;
			return DtoWithCSMapper.Map(data);
		}

		public List<ChangeOverTime> GetChangeOverForActiveOrderBatch(List<int> prodplaceIds, string language) {
			List<ChangeOverTimeDTO> data = Retry.Get(new ChangeOverTimeClient(aslUrl, prodplaceIds.JoinStr(","), ASLPeriod.ActiveOrderBatch, 60), language)?.Data;
			return ChangeOverTimeMapper.Map(data);
		}

		/// <summary>
		/// Instead of Retry.Get, failures are reported through callbacks. Each one logs a single
		/// kind of failure (request, response, null data, empty list, single-item check), prefixed
		/// with the requested id so log lines can be traced to a place.
		/// </summary>
		public List<OrderDetailed> GetActiveOrderDetails(int prodplaceId, string language) {
			string errPrefix = $"OrderInfoDetailedClient(ppId={prodplaceId}) ";
			List<OrderInfoDetailedDTO> data = new OrderInfoDetailedClient(aslUrl, $"{prodplaceId}", 60)
				.As<OrderInfoDetailedDTO>()
				.OnRequestFailed(_ => Log.ErrorFormat(errPrefix + "can't request '{0}'", aslUrl))
				.OnGetResponseFailed(_ => Log.Error(errPrefix + "can't get response"))
				.OnNullData(_ => Log.Error(errPrefix + "no data returned at all"))
				.OnDataEmptyList(() => Log.Error(errPrefix + "returned empty list of data"))
				.OnSingleItemFailed(() => Log.Error(errPrefix + "found not single or none PP-specific related data"))
				.GetData(language);
			return OrderDetailedMapper.Map(data);
		}

		/// <summary>
		/// Same chain as the single-id overload, but the request and the log prefix carry the whole
		/// comma-joined id list; for example, ids 4 and 9 give "ppIds=4,9".
		/// </summary>
		public List<OrderDetailed> GetActiveOrderDetails(List<int> prodplaceIds, string language) {
			string errPrefix = $"OrderInfoDetailedClient(ppIds={prodplaceIds.JoinStr(",")}) ";
			List<OrderInfoDetailedDTO> data = new OrderInfoDetailedClient(aslUrl, prodplaceIds.JoinStr(","), 60)
				.As<OrderInfoDetailedDTO>()
				.OnRequestFailed(_ => Log.ErrorFormat(errPrefix + "can't request '{0}'", aslUrl))
				.OnGetResponseFailed(_ => Log.Error(errPrefix + "can't get response"))
				.OnNullData(_ => Log.Error(errPrefix + "no data returned at all"))
				.OnDataEmptyList(() => Log.Error(errPrefix + "returned empty list of data"))
				.OnSingleItemFailed(() => Log.Error(errPrefix + "found not single or none PP-specific related data"))
				.GetData(language);
			return OrderDetailedMapper.Map(data);
		}

		/// <summary>
		/// Requests run one after another. Any exception, including a duplicate id hitting
		/// result.Add, is logged, and the dictionary is returned with whatever places were added
		/// before it. A place missing from a source list just gets null for that field.
		/// </summary>
		public Dictionary<int, FOProdPlaceData> GetData(List<int> prodplaceIds, string period, string language) {
			Dictionary<int, FOProdPlaceData> result = new Dictionary<int, FOProdPlaceData>();
			try {
				// Ids of zero or below are dropped; for example, [3, 0, -1, 7] becomes [3, 7] and
				// the id string "3,7". Only these ids get dictionary entries.
				List<int> idList = prodplaceIds.Where(p => p > 0).ToList();
				string prodplaceIdStr = string.Join(",", idList);
				List<ProdPlaceStatus> ppStates = GetProdPlaceStatus(idList, language);
				List<Speed> speedList = GetSpeedForLast5Min(idList, language);
				// Speed goal has no wrapper method, so it is fetched and mapped inline with the
				// shared id string.
				List<SpeedGoalDTO> speedGoal = Retry.Get(new SpeedGoalClient(aslUrl, prodplaceIdStr, GetLast1SecondPeriodString(), 15), language)?.Data;
				List<SpeedGoal> speedGoalList = SpeedGoalMapper.Map(speedGoal);
				List<PaceWithGoal> paceWithGoalList = GetPaceWithGoalForLast5Min(idList, language);
				List<DtoWithCS> dtoWithCSList = GetDtoWithCSForLastSecond(idList, language);
				List<ChangeOverTime> changeOverTimeList = GetChangeOverForActiveOrderBatch(idList, language);
				List<Oee> oeeList = GetOee(prodplaceIds, period, language);
				List<OrderDetailed> orderDetails = GetActiveOrderDetails(prodplaceIds, language);
				foreach (int pp in idList) {
					FOProdPlaceData foData = new FOProdPlaceData {
						ProdPlaceStatus = ppStates?.FirstOrDefault(pps => pps.ProdPlace_Id == pp),
						Speed = speedList?.FirstOrDefault(s => s.ProdPlace_Id == pp),
						SpeedGoal = speedGoalList?.FirstOrDefault(sg => sg.Prodplace_Id == pp),
						PaceLast5MinWithGoal = paceWithGoalList?.FirstOrDefault(p => p.ProdPlace_Id == pp),
						Dto = dtoWithCSList?.FirstOrDefault(dto => dto.ProdPlace_Id == pp),
						Oee = oeeList?.FirstOrDefault(oee => oee.ProdPlace_Id == pp),
					};

					// Count on a null list yields a null int?, and null > 1 is false, so missing
					// order data leads to single-order handling; two or more orders for the place
					// mean multi-order.
					bool supportsMultipleOrders = orderDetails?.Count(order => order.ProdPlaceId == pp) > 1;
					foData.SupportsMultipleOrders = supportsMultipleOrders;

					// Takes the first changeover entry for the place, matched on MachineId rather
					// than a place id property.
					ChangeOverTime cot = changeOverTimeList?.FirstOrDefault(c => c.MachineId == pp);
					if (supportsMultipleOrders) {
						// All of this place's orders go to MultipleOrdersInfo, while
						// SingleOrderInfo stays unset.
						foData.MultipleOrdersInfo.AddRange(orderDetails.Where(o => o.ProdPlaceId == pp));
						if (changeOverTimeList != null && cot != null) {
							// For multi-order places the changeover seconds are replaced by the
							// largest value among this place's changeovers, while average, count
							// and machine id are kept from this place's first entry. Example:
							// entries of 120 and 300 seconds give 300.
							cot = ChangeOverTimeMapper.Map(
							                               (long) changeOverTimeList.Where(c => c.MachineId == pp).Max(c => c.ChangeOverInSeconds),
							                               (float) cot.AverageChangeOverTime.TotalSeconds
							                               , cot.Count, cot.MachineId);
						}
					} else {
						// Null when the place has no order details.
						foData.SingleOrderInfo = orderDetails?.FirstOrDefault(o => o.ProdPlaceId == pp);
					}
					foData.ChangeOverTimeInfo = cot;
					result.Add(pp, foData);
				}
			}catch (Exception ex) {
				Log.Exception("Error fetching data from FOClient.", ex);
			}
			return result;
		}

		/// <summary>
		/// Returns null only when resolving station ids throws; failures inside GetData still come
		/// back as a possibly partial dictionary.
		/// </summary>
		public Dictionary<int, FOProdPlaceData> GetDataByOses(string period, List<int> osIds, string language) {
			try {
				List<int> ppIds = GetPPIdsFromOses(osIds);
				return GetData(ppIds, period, language);
			} catch (Exception ex) {
				Log.Exception(ex);
			}
			return null;
		}
	}
}
