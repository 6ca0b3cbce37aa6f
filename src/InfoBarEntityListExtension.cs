/*
 * Finds the first info-bar entity for a production place and order; a null orderId matches only
 * entities whose OrderId is null.
 */
using System.Collections.Generic;
using System.Linq;
using BRATAFEN.BL.Common.Classes;

namespace ASLClient
{
    public static class InfoBarEntityListExtension
    {
        public static InfoBarEntity FindByPP(this IEnumerable<InfoBarEntity> list, int ppId, long? orderId)
        {
            return list.FirstOrDefault(
                i => i.ProdPlaceId == ppId
                    && i.OrderId == orderId);
        }
    }
}
