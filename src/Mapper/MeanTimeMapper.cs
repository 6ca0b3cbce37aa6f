/*
 * Converts factory-division mean-time records into MeanTime objects, reading duration figures as
 * seconds and turning them into TimeSpan values.
 */
using ASL.Client.MeanTime;
using BRATAFEN.BL.Common.Classes;
using System;
using System.Collections.Generic;

namespace ASLClient.Mapper
{
	public static class MeanTimeMapper
	{
		/// <summary>
		/// ShedTime, PlanProdTime, ProdTime, MTBF, MOTBF, MTTR and ChangeOver are read as seconds,
		/// so 90 becomes 00:01:30. MCBF, MPABF, MTBD, MTTA and the availability figures are copied
		/// unchanged, and a null record gives null.
		/// </summary>
		public static MeanTime Map(FactoryDivisionMeanTime meanTime) => meanTime != null
			? new MeanTime
			{
				machine_Id = meanTime.FactoryDivisionId,
				ShedTime = TimeSpan.FromSeconds(meanTime.ShedTime),
				PlanProdTime = TimeSpan.FromSeconds(meanTime.PlanProdTime),
				ProdTime = TimeSpan.FromSeconds(meanTime.ProdTime),
				Availability = meanTime.Availability,
				AvailabilityGoal = meanTime.AvailabilityGoal,
				TechnicalAvailability = meanTime.TechnicalAvailability,
				TechnicalAvailabilityGoal = meanTime.TechnicalAvailabilityGoal,
				MCBF = meanTime.MCBF,
				MTBF = TimeSpan.FromSeconds(meanTime.MTBF),
				MOTBF = TimeSpan.FromSeconds(meanTime.MOTBF),
				MTTR = TimeSpan.FromSeconds(meanTime.MTTR),
				MPABF = meanTime.MPABF,
				MTBD = meanTime.MTBD,
				MTTA = meanTime.MTTA,
				ChangeOver = TimeSpan.FromSeconds(meanTime.ChangeOver)
			}
			: null;

		/// <summary>
		/// Because of ?., a null list gives null, not the empty list MapList would return.
		/// </summary>
		public static List<MeanTime> Map(this IEnumerable<FactoryDivisionMeanTime> list) => list?.MapList(Map);
	}
}
