/*
 * Converts order-info DTOs into lightweight OrderSimple objects that hold identifiers, descriptive
 * text and goals. Only StartTime is zoned, using the order's own TimeZone.
 */
using System.Collections.Generic;
using System.Linq;
using ASL.Services.Services.OrderInfo;
using NodaTime;
using BRATAFEN.BL.Common.Classes;
using BRATAFEN.BL.Common.Extensions;

namespace ASLClient.Mapper
{
    public static class OrderSimpleMapper
    {
        public static OrderSimple Map(OrderInfoDTO order)
        {
            // A null DTO maps to null instead of to an empty OrderSimple.
            if (order != null)
            {
                OrderSimple newOrder = new OrderSimple();

                newOrder.ArticleNumber = order.ArticleNumber;
                newOrder.AvailabilityGoal = order.AvailabilityGoal;
                newOrder.Department_Id = order.Department_Id;
                newOrder.Description = order.Description;
                newOrder.EstimatedAmount = order.EstimatedAmount;
                newOrder.Notes = order.Notes;
                newOrder.OEEGoal = order.OEEGoal;
                newOrder.OperatorStation_Id = order.OperatorStation_Id;
                newOrder.OpUnitTime = order.OpUnitTime;
                newOrder.OrderNumber = order.OrderNumber;
                newOrder.Order_Id = order.Order_Id;
                newOrder.ProdPlace_Id = order.ProdPlace_Id;
                newOrder.ProdPlaceDes = order.ProdPlaceDes;
                newOrder.ProductDescription = order.ProductDescription;
                newOrder.RiggTime = order.RiggTime;
                newOrder.Site_Id = order.Site_Id;
                // GetTZ is evaluated only when StartTime has a value. Otherwise StartTime stays
                // null.
                newOrder.StartTime = order.StartTime?.GetZoned(order.TimeZone.GetTZ());

                return newOrder;
            }
            return null;
        }

        /// <summary>
        /// Being an extension on the sequence, it can be called as orders.Map(). Null input returns
        /// an empty list, never null, and null elements map to null entries.
        /// </summary>
        public static List<OrderSimple> Map(this IEnumerable<OrderInfoDTO> orders)
        {
            return orders?.Select(Map).ToList() ?? new List<OrderSimple>();
        }
    }
}
