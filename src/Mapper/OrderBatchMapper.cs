/*
 * Converts one service-side order batch, or a sequence of them, into the business-layer OrderBatch
 * by copying fields one by one. Nullable timestamps become zoned times using the batch's own
 * TimeZone, and missing counts and amounts fall back to zero. The single-item Map does the work,
 * and the list overload passes it to MapList.
 */
using System.Collections.Generic;
using ASL.Services.Services.OrderInfo;
using NodaTime;
using BRATAFEN.BL.Common.Classes;
using BRATAFEN.BL.Common.Extensions;

namespace ASLClient.Mapper
{
    public static class OrderBatchMapper
    {
        public static BRATAFEN.BL.Common.Classes.OrderBatch Map(ASL.Services.Services.OrderInfo.OrderBatch asl)
        {
            // A null source batch maps to null rather than to an empty object.
            if(asl != null)
            {
                BRATAFEN.BL.Common.Classes.OrderBatch order = new BRATAFEN.BL.Common.Classes.OrderBatch();

                order.CS1 = asl.CS1;
                order.CS2 = asl.CS2;
                order.CS3 = asl.CS3;
                order.CS4 = asl.CS4;
                // The ?. short-circuits the whole call, so TimeZone.GetTZ() is evaluated only when
                // the timestamp has a value, and a missing EndTime stays null.
                order.EndTime = asl.EndTime?.GetZoned(asl.TimeZone.GetTZ());
                order.EndTimePlanned = asl.BatchEndTimePlanned?.GetZoned(asl.TimeZone.GetTZ());
                order.MaterialInputs = asl.MaterialInputs;
                // A missing person count becomes 0.0. For example, null gives 0 and 3 gives 3.0.
                order.NumberOfPersons = (double)(asl.NumberOfPersons ?? 0);
                order.OperatorStationId = asl.OperatorStationId;
                order.OrderBatchId = asl.OrderBatchId;
                order.OrderBatchNumber = asl.BatchNumber;
                order.OrderId = asl.OrderId;
                // OrderNumber is not read from the source, and UserName below is not either; the
                // mapper always leaves both null.
                order.OrderNumber = null;
                order.ApprovedAmount = asl.ApprovedAmount;
                order.PlannedAmount = asl.AmountPlanned ?? 0;
                order.ProducedAmount = (decimal)asl.ProducedAmount;
                order.ProducedAmountOee = asl.ProducedAmountOee;
                order.ReferenceNumber = asl.ReferenceNumber;
                order.ScrappedAmount = (decimal)asl.ScrappedAmount;
                order.ScrappedAmountOee = asl.ScrappedAmountOee;
                // StartTime never ends up null, unlike the other timestamps. A missing value
                // becomes default(ZonedDateTime), so callers cannot tell it apart from a real
                // default value.
                order.StartTime = asl.StartTime?.GetZoned(asl.TimeZone.GetTZ()) ?? default(ZonedDateTime);
                order.StartTimePlanned = asl.BatchStartTimePlanned?.GetZoned(asl.TimeZone.GetTZ());
                order.UserId = asl.UserId;
                order.UserName = null;
                order.Weight = asl.Weight ?? 0;
                order.ExportStatus = asl.ExportStatus;
                order.Pallet_Id = asl.Pallet_Id;
                order.ProdplaceName = asl.ProdplaceName;
                order.OperatorStationName = asl.OperatorStationName;
                order.Active = asl.Active;
                order.Completed = asl.Completed;

                order.AmountPerPulseStart = asl.AmountPerPulseStart;
                order.AmountPerUnit = asl.AmountPerUnit;
                order.AmountPerScrapFactor = asl.AmountPerScrapFactor;
                order.ApprovedAmountOee = asl.ApprovedAmountOee;

                return order;
            }
            return null;
        }

        public static List<BRATAFEN.BL.Common.Classes.OrderBatch> Map(IEnumerable<ASL.Services.Services.OrderInfo.OrderBatch> list)
        {
            // A null sequence returns null, not an empty list. The method group Map binds to the
            // single-item overload above.
            return list?.MapList(Map);
        }
    }
}
