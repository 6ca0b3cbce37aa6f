/*
 * Builds one MOData for a production place and period by calling several ASL service clients in
 * turn: OEE, amount with goal, period dates, team calendar and, only when downtime type ids are
 * given, downtime type stats and downtime occasions. Each response goes through its mapper, and
 * only the first item is kept for OEE, amounts and periods. Any exception from a request or a
 * mapper is logged, and an empty MOData is returned instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ASL.Client;
using ASL.Services.Services.OEE;
using ASLClient.Mapper;
using Asl.Client.Auth;
using ASL.Services.Services.DowntimeType;
using BRATAFEN.BL.Common.Classes;
using BRATAFEN.BL.Common.Extensions;
// ReSharper disable PossibleMultipleEnumeration

namespace ASLClient
{
	public class MOClient : InfoBarPopupsClient
	{
		public MOClient(AslUrl aslUrl, AxLog log) : base(aslUrl, log)
		{ }

		public MOData GetData(int pp_id, QueryPeriod period, int maxAge, string language, List<int> lostTypeIds = null)
		{
			try
			{
				var resOee = Retry.Get(new OEEClient(aslUrl, pp_id.ToString(), period.ToString(), maxAge)
					, language)?.Data?.FirstOrDefault();

				var resAm = Retry.Get(new AmountWithGoalClient(aslUrl, pp_id.ToString(), period.ToString(), maxAge)
					, language)?.Data?.FirstOrDefault();

				var filter = new DataFilter { ProdPlaces = pp_id.ToString() };
				var resPeriods = Retry.Get(new ASL.Client.PeriodDatesClient(aslUrl, filter, period, maxAge)
					, language)?.Data?.FirstOrDefault();

				var resTeams = Retry.Get(new TeamCalendarClient(aslUrl, pp_id.ToString(), period, maxAge), language)?.Data;

				// A null or empty lostTypeIds skips both downtime requests and uses empty lists.
				// That gives empty downtime stats and a DtosDuration of 0.
				var resDts = lostTypeIds == null || lostTypeIds.Any() == false 
					? new List<DowntimeTypeDTO>()
					: Retry.Get(new DTTypesWithMostDTTimesClient(aslUrl
							, pp_id.ToString(), period, string.Join(",", lostTypeIds), 6, maxAge), language)?.Data;
				var resDtos = lostTypeIds == null || lostTypeIds.Any() == false
					? new List<ASL.Services.Services.DowntimeOccasion.DowntimeOccasionDTO>()
					: Retry.Get(new DTOFilteredListClient(aslUrl, pp_id.ToString(), period, 0, false, 
						false, string.Join(",", lostTypeIds), maxAge), language)?.Data;
				// DtosDuration divides each occasion's DowntimeTime by 60 before summing, and
				// falls back to 0 when the occasion list is null.
				return new MOData
				{
					OEE = OeeMapper.Map(resOee),
					Amounts = AmountMapper.Map(resAm, ""),
					Periods = PeriodDatesMapper.Map(resPeriods),
					Team = ShiftMapper.Aggregate(resTeams),
					Dttypes = DowntimeTypeStatMapper.Map(resDts),
					DtosDuration = resDtos?.Sum(d => d.DowntimeTime / 60) ?? 0 //DowntimeTime is in seconds
				};
			}
			catch(Exception ex)
			{
				// Failures are not passed on to callers, so an empty MOData is the only sign that
				// fetching failed.
				Log.Exception($"Error fetching data from {nameof(MOClient)}.", ex);
				return new MOData();
			}
		}
	}
}
