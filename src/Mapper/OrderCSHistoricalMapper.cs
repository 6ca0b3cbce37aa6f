/*
 * Converts the historical order values DTO into OrderCSHistorical by copying its identifiers and
 * zone data, then maps its values through CSValueMapper using the time zone resolved from
 * TimeZoneId.
 */
using ASL.Services.Services.OrderCs;
using BRATAFEN.BL.Common.Classes;
using BRATAFEN.BL.Common.Extensions;

namespace ASLClient.Mapper
{
    public static class OrderCSHistoricalMapper
    {
        public static OrderCSHistorical Map(OrderCSHistoricalValuesDTO asl)
        {
            if(asl != null)
            {
                OrderCSHistorical orderCS = new OrderCSHistorical();

                orderCS.CurrentOrder_Id = asl.CurrentOrder_Id;
                orderCS.OperatorStation_Id = asl.OperatorStation_Id;
                orderCS.TimeZoneId = asl.TimeZoneId;
                orderCS.UtcOffsetSeconds = asl.UtcOffsetSeconds;
                // Unlike the nullable timestamps elsewhere, TimeZoneId.GetTZ() is called
                // unconditionally here, before CSValueMapper maps the values.
                orderCS.Values = CSValueMapper.Map(asl.Values, asl.TimeZoneId.GetTZ());

                return orderCS;
            }
            return null;
        }
    }
}
