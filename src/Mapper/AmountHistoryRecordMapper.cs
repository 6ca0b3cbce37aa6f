/*
 * Converts production-history amount DTOs into AmountHistoryRecord objects. The period bounds
 * become zoned times, using the time zone carried on the same DTO. The list overload maps each
 * element through the single-record Map.
 */
using System;
using System.Collections.Generic;
using ASL.Services.Services.ProductionHistory;
using NodaTime;
using BRATAFEN.BL.Common.Classes;
using BRATAFEN.BL.Common.Extensions;

namespace ASLClient.Mapper
{
    public static class AmountHistoryRecordMapper
    {
        public static AmountHistoryRecord Map(AmountHistoryRecordDTO amount)
        {
            if (amount == null)
            {
                return null;
            }
            // A record with either period bound missing throws instead of being mapped, so every
            // non-null result has both bounds set. A null record returns null before this check.
            if (!amount.StartOfPeriod.HasValue || !amount.EndOfPeriod.HasValue)
            {
                throw new ArgumentNullException("Start or end of AmountHistoryRecordDTO is null");
            }

            return new AmountHistoryRecord
            {
                ProdPlaceId = amount.ProdPlace_Id,
                StartOfPeriod = amount.StartOfPeriod?.GetZoned(amount.TimeZone.GetTZ()),
                EndOfPeriod = amount.EndOfPeriod?.GetZoned(amount.TimeZone.GetTZ()),
                TotalProducedAmount = amount.TotalProducedAmount,
                ApprovedAmount = amount.ApprovedAmount,
                TotalProducedAmountGoal = amount.TotalProducedAmountGoal,
                ApprovedAmountGoal = amount.ApprovedAmountGoal,
                Units = amount.Units
            };
        }

        /// <summary>
        /// A null sequence gives null, not an empty list.
        /// </summary>
        public static List<AmountHistoryRecord> Map(IEnumerable<AmountHistoryRecordDTO> list)
        {
            return list?.MapList(Map);
        }
    }
}
