/*
 * Converts service-side CSValue objects into the business-layer CSValue of the same name, placing
 * the Updated timestamp in the time zone the caller supplies.
 */
using System.Linq;
using ASL.Services.Services.OrderCs;
using NodaTime;
using BRATAFEN.BL.Common.Classes;
using BRATAFEN.BL.Common.Extensions;

namespace ASLClient.Mapper
{
    public static class CSValueMapper
    {
        public static BRATAFEN.BL.Common.Classes.CSValue Map(ASL.Services.Services.OrderCs.CSValue asl, DateTimeZone tz)
        {
            if (asl != null)
            {
                return new BRATAFEN.BL.Common.Classes.CSValue
                {
                    Order_Id = asl.Order_Id,
                    Updated = asl.Updated.GetZoned(tz),
                    Value = asl.Value
                };
            }

            return null;

        }


        /// <summary>
        /// Unlike the single-item overload, a null array yields an empty array instead of null.
        /// Null entries in a non-null array still come through as null elements.
        /// </summary>
        public static BRATAFEN.BL.Common.Classes.CSValue[] Map(ASL.Services.Services.OrderCs.CSValue[] asl, DateTimeZone tz)
        {
            BRATAFEN.BL.Common.Classes.CSValue[] result = asl?.Select(cs => Map(cs, tz)).ToArray();
            return result ?? new BRATAFEN.BL.Common.Classes.CSValue[0];
        }
    }
}
