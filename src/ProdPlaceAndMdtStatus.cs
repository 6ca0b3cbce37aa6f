/*
 * Holds a status and an MDT flag for each production place, both keyed by place id.
 */
using System.Linq;
using BRATAFEN.BL.Common.Classes;
using System.Collections.Generic;
using ASL.Client;
using ASLClient.Mapper;

namespace ASLClient
{
	public class ProdPlaceAndMdtStatus
	{
		public Dictionary<int, ProdPlaceStatus> ProdPlaceStatus { get; set; } = new Dictionary<int, ProdPlaceStatus>();
		public Dictionary<int, bool> HasMdt { get; set; } = new Dictionary<int, bool>();

		/// <summary>
		/// Seeds both dictionaries with one entry per id, status null and HasMdt false. Duplicate
		/// ids make Dictionary.Add throw.
		/// </summary>
		public ProdPlaceAndMdtStatus(List<int> prodplaceIds)
		{
			if (prodplaceIds.Any() == false)
				return;

			foreach (var prodPlaceId in prodplaceIds)
			{
				ProdPlaceStatus.Add(prodPlaceId, null);
				HasMdt.Add(prodPlaceId, false);
			}
		}
	}
}
