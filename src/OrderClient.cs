/*
 * Reads order data from ASL service clients and maps the DTOs into OrderDetailed, OrderStat and
 * OrderSimple. Detailed order info uses a fluent chain that logs each failure kind with a prefix
 * naming the production place ids. Order statistics use a DataFilter over Today or CurrentYear
 * with a fixed set of requested fields, and the simple active-order lookup uses OrderInfoClient;
 * these requests go through Retry.Get.
 */
using System.Collections.Generic;
using System.Linq;
using ASL.Abstract.Entities;
using ASL.Client;
using ASLClient.Mapper;
using Asl.Client.Auth;
using ASL.Services.Services.OrderInfo;
using ASL.Services.Services.OverallStatistics;
using BRATAFEN.BL.Common.Classes;
using BRATAFEN.BL.Common.Extensions;
// ReSharper disable PossibleMultipleEnumeration

namespace ASLClient
{
	public class OrderClient : BaseClient
	{
		public OrderClient(AslUrl aslUrl) : base(aslUrl)
		{ }

		/// <summary>
		/// Requests detailed info for one place, then keeps only rows whose ProdPlace_Id equals the
		/// requested id, so other places' rows in the response are dropped before mapping.
		/// </summary>
		public List<OrderDetailed> GetOrderDetailsByProdplaceId(int prodplaceId, string language)
		{
			// The prefix is added to every log message in the chain, so each error names the
			// request and place it came from.
			var errPrefix = $"OrderInfoDetailedClient(ppId={prodplaceId}) ";
			var results = new OrderInfoDetailedClient(aslUrl, prodplaceId.ToString())
				.As<OrderInfoDetailedDTO>()
				.OnRequestFailed(_ => Log.ErrorFormat(errPrefix + "can't request '{0}'", aslUrl))
				.OnGetResponseFailed(_ => Log.Error(errPrefix + "can't get response"))
				.OnNullData(_ => Log.Error(errPrefix + "no data returned at all"))
				.OnDataEmptyList(() => Log.Error(errPrefix + "returned empty list of data"))
				.OnSingleItemFailed(() => Log.Error(errPrefix + "found not single or none PP-specific related data"))
				.GetData(language)
				.Where(a => a.ProdPlace_Id == prodplaceId) 
				;
			return OrderDetailedMapper.Map(results);
		}

		/// <summary>
		/// Same request with the ids joined by commas, e.g. [3, 7] becomes "3,7". Nothing is
		/// filtered by place, so rows for all requested places are mapped.
		/// </summary>
		public List<OrderDetailed> GetOrderDetailsByProdplaceIds(List<int> prodplaceIds, string language)
		{
			var errPrefix = $"OrderInfoDetailedClient(ppIds={prodplaceIds.JoinStr(",")}) ";
			var results = new OrderInfoDetailedClient(aslUrl, prodplaceIds.JoinStr(","))
				.As<OrderInfoDetailedDTO>()
				.OnRequestFailed(_ => Log.ErrorFormat(errPrefix + "can't request '{0}'", aslUrl))
				.OnGetResponseFailed(_ => Log.Error(errPrefix + "can't get response"))
				.OnNullData(_ => Log.Error(errPrefix + "no data returned at all"))
				.OnDataEmptyList(() => Log.Error(errPrefix + "returned empty list of data"))
				.OnSingleItemFailed(() => Log.Error(errPrefix + "found not single or none PP-specific related data"))
				.GetData(language)
				;
			return OrderDetailedMapper.Map(results);
		}

		/// <summary>
		/// Resolves the operator station to its production place first, then asks for the single
		/// row with that ProdPlace_Id. OnSingleItemFailed logs when there is none or more than one.
		/// </summary>
		public OrderDetailed GetActiveOrderDetails(int operatorStationId)
		{
			var prodplaceId = GetProdplaceIdFromOperatorStationId(operatorStationId);
			var errPrefix = $"OrderInfoDetailedClient(ppId={prodplaceId}) ";
			var result = new OrderInfoDetailedClient(aslUrl, prodplaceId.ToString())
				.As<OrderInfoDetailedDTO>()
				.OnRequestFailed(_ => Log.ErrorFormat(errPrefix + "can't request '{0}'", aslUrl))
				.OnGetResponseFailed(_ => Log.Error(errPrefix + "can't get response"))
				.OnNullData(_ => Log.Error(errPrefix + "no data returned at all"))
				.OnDataEmptyList(() => Log.Error(errPrefix + "returned empty list of data"))
				.OnSingleItemFailed(() => Log.Error(errPrefix + "found not single or none PP-specific related data"))
				.GetSingleListItem(a => a.ProdPlace_Id == prodplaceId);
			return OrderDetailedMapper.Map(result);
		}

		/// <summary>
		/// An empty list returns null without a request. The period is "Today" when limitedToday is
		/// set, otherwise "CurrentYear", and the comma-joined order ids go in as the last
		/// DataFilter argument.
		/// </summary>
		public List<OrderStat> GetActivatedOrdersDetails(List<int> orderIds, bool limitedToday = false)
		{
			if (!orderIds.Any())
				return null;

			var joinedIds = string.Join(",", orderIds);
			var filter = new DataFilter(limitedToday ? "Today" : "CurrentYear", "0", null, null, joinedIds);

			var whatFields = new List<OrderStatisticsField>
			{
				OrderStatisticsField.OrderName,
				OrderStatisticsField.OrderName_Real,
				OrderStatisticsField.QuickWayName,
				OrderStatisticsField.OrderCode
			};

			var client = new OrderStatisticsClient(aslUrl, filter, 0, whatFields);
			var results = Retry.Get(client).Data;
			// Statistics can return several rows for one order. GroupBy keeps the first row per
			// Order_Id so each order is mapped once, e.g. rows for orders 5, 5, 8 give two
			// results.
			var batchDistinct = results
				.GroupBy(o => o.Order_Id, (key, list) => list.First())
				.ToList();
			return OrderStatMapper.Map(batchDistinct);
		}

		/// <summary>
		/// An id of 0 returns null without a request. Otherwise only the first returned row is
		/// mapped, and FirstOrDefault hands null to the mapper when no row comes back.
		/// </summary>
		public OrderStat GetActivatedOrderDetails(int orderId, bool limitedToday = false)
		{
			if (orderId == 0)
				return null;

			var filter = new DataFilter(limitedToday ? "Today" : "CurrentYear", "0", null, null, orderId.ToString());

			var whatFields = new List<OrderStatisticsField>
			{
				OrderStatisticsField.OrderName,
				OrderStatisticsField.OrderName_Real,
				OrderStatisticsField.QuickWayName,
				OrderStatisticsField.OrderCode
			};

			var client = new OrderStatisticsClient(aslUrl, filter, 0, whatFields);
			var result = Retry.Get(client).Data.FirstOrDefault();

			return OrderStatMapper.Map(result);
		}

		/// <summary>
		/// Always uses the CurrentYear period, ignoring any today limit. It also asks for product
		/// name, OEE and planned and produced amounts, which the other statistics methods do not
		/// request.
		/// </summary>
		public OrderStat GetActivatedOrderDetailsWithOEEAmounts(int orderId)
		{
			if (orderId == 0)
				return null;

			var filter = new DataFilter("CurrentYear", "0", null, null, orderId.ToString());

			var whatFields = new List<OrderStatisticsField>
			{
				OrderStatisticsField.OrderName,
				OrderStatisticsField.ProductName,
				OrderStatisticsField.OrderCode,
				OrderStatisticsField.OrderOEE,
				OrderStatisticsField.OrderAmountPlanned,
				OrderStatisticsField.OrderAmountProduced
			};

			var client = new OrderStatisticsClient(aslUrl, filter, 0, whatFields);
			var result = Retry.Get(client).Data.FirstOrDefault();

			return OrderStatMapper.Map(result);
		}

		public List<OrderSimple> GetActiveOrdersOnProdPlaces(List<int> prodplaceIds)
		{
			// A null or empty id list sends "0" as the place argument instead of an empty string.
			var results = Retry.Get(new OrderInfoClient(aslUrl, 
						prodplaceIds == null || !prodplaceIds.Any() ? "0" : string.Join(",", prodplaceIds)))?.Data;

			// A null mapper result becomes an empty list, so callers always get a list.
			return OrderSimpleMapper.Map(results) ?? new List<OrderSimple>();
		}
	}
}
