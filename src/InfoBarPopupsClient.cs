/*
 * Looks up operator stations and requests order info for the production places of those stations
 * that have an active order. It returns one ActiveOrderPPs per order entry, flagged when the
 * entry's place belongs to a station that supports multiple orders. Only the first element of the
 * station info result is read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ASL.Client;
using ASL.Services.Services.OperatorStationInfo;
using BRATAFEN.BL.Common.Classes;
namespace ASLClient {
	public class InfoBarPopupsClient : BaseClient {
		/// <summary>
		/// Used only for the debug line with the order info URL; errors go to Log instead.
		/// </summary>
		protected readonly AxLog log;

		public InfoBarPopupsClient(AslUrl aslUrl, AxLog log) : base(aslUrl) {
			this.log = log;
		}

		public List<ActiveOrderPPs> GetActiveOrderPPs(List<int> oses, int maxAge) {
			List<ActiveOrderPPs> orders = new List<ActiveOrderPPs>();
			try {
				// Data is read without a null check, so a null Retry.Get result throws. Like every
				// failure here, it is logged and the method returns the list built so far.
				List<OperatorStationCollectionInfoDTO> osInfo = Retry.Get(new OperatorStationInfoClient(aslUrl, string.Join(",", oses), maxAge)).Data;
				if (osInfo != null && osInfo.Count > 0) {
					string prodplaceIdList = string.Join(",", osInfo[0].OperatorStations
					                                                    .Where(x => x.HasActiveOrder)
					                                                    .SelectMany(x => x.ProdPlaces.Select(y => y.ProdPlaceID)));
					// The query is deferred, so it is re-evaluated for each order in the Contains
					// check below.
					var multiOrdersProdplaceIds = osInfo[0].OperatorStations.Where(os => os.SupportsMultipleOrders).SelectMany(x => x.ProdPlaces.Select(y => y.ProdPlaceID));

					OrderInfoClient client = new OrderInfoClient(aslUrl, prodplaceIdList, maxAge);
					log.DebugFormat("OrderInfoClient URL = {0}", client.URL);
					var orderInfo = Retry.Get(client).Data;
					if (orderInfo == null) {
						return orders;
					}

					orders.AddRange(orderInfo.Select(order => new ActiveOrderPPs {
						ProdPlace_Id = order.ProdPlace_Id,
						ProdPlaceName = order.ProdPlaceDes,
						SupportsMultipleOrders = multiOrdersProdplaceIds.Contains(order.ProdPlace_Id)
					}));
				}
			} catch (Exception ex) {
				Log.Exception("Error fetching data from InfoBarPopupsClient.", ex);
			}
			return orders;
		}

		public class ActiveOrderPPs {
			public string ProdPlaceName { get; set; }
			public int ProdPlace_Id { get; set; }
			public bool SupportsMultipleOrders { get; set; }
		}
	}
}
