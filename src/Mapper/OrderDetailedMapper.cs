/*
 * Copies the detailed order DTO from the order-info service into the business-layer OrderDetailed,
 * field by field. Most properties pass straight through, and some are renamed, such as
 * ProdPlace_Id to ProdPlaceId, Order_No to OrderNo and Unit_id to UnitId. Every nullable timestamp
 * is converted with GetZoned using the time zone looked up from the order's TimeZone. The
 * collection overload runs the single-item Map over each element and never returns null.
 */
using System.Collections.Generic;
using System.Linq;
using ASL.Services.Services.OrderInfo;
using NodaTime;
using BRATAFEN.BL.Common.Classes;
using BRATAFEN.BL.Common.Extensions;

namespace ASLClient.Mapper
{
    public static class OrderDetailedMapper
    {
        public static OrderDetailed Map(OrderInfoDetailedDTO order)
        {
            // A null DTO maps to null, and the list overload keeps such nulls as entries.
            if(order != null)
            {
                OrderDetailed newOrder = new OrderDetailed();

                newOrder.ProdPlaceId = order.ProdPlace_Id;

                // Category names are copied for CS1 to CS14 only, while the category values below
                // run from CS1 to CS18.
                newOrder.CS1Name = order.CS1Name;
                newOrder.CS2Name = order.CS2Name;
                newOrder.CS3Name = order.CS3Name;
                newOrder.CS4Name = order.CS4Name;
                newOrder.CS5Name = order.CS5Name;
                newOrder.CS6Name = order.CS6Name;
                newOrder.CS7Name = order.CS7Name;
                newOrder.CS8Name = order.CS8Name;
                newOrder.CS9Name = order.CS9Name;
                newOrder.CS10Name = order.CS10Name;
                newOrder.CS11Name = order.CS11Name;
                newOrder.CS12Name = order.CS12Name;
                newOrder.CS13Name = order.CS13Name;
                newOrder.CS14Name = order.CS14Name;
                newOrder.CS1 = order.CS1;
                newOrder.CS2 = order.CS2;
                newOrder.CS3 = order.CS3;
                newOrder.CS4 = order.CS4;
                newOrder.CS5 = order.CS5;
                newOrder.CS6 = order.CS6;
                newOrder.CS7 = order.CS7;
                newOrder.CS8 = order.CS8;
                newOrder.CS9 = order.CS9;
                newOrder.CS10 = order.CS10;
                newOrder.CS11 = order.CS11;
                newOrder.CS12 = order.CS12;
                newOrder.CS13 = order.CS13;
                newOrder.CS14 = order.CS14;
                newOrder.CS15 = order.CS15;
                newOrder.CS16 = order.CS16;
                newOrder.CS17 = order.CS17;
                newOrder.CS18 = order.CS18;

                newOrder.ArticleType = order.ArticleType;

                newOrder.NumberOfPersonsCurrent = order.NumberOfPersonsCurrent;
                newOrder.OrderSpecificCost = order.OrderSpecificCost;
                newOrder.SalesPrice = order.SalesPrice;
                newOrder.MaterialCostPerUnit = order.MaterialCostPerUnit;
                newOrder.SiteId = order.Site_Id;
                newOrder.DepartmentId = order.Department_Id;
                newOrder.MultipleOrdersType = order.MultipleOrdersType;
                newOrder.StatusColor = order.StatusColor;
                newOrder.SpeedGoalInUnits = order.SpeedGoalInUnits;
                newOrder.SpeedGoalInSeconds = order.SpeedGoalInSeconds;
                newOrder.SpeedGoal = order.SpeedGoal;
                newOrder.GoalCycleTimeMachine = order.GoalCycleTimeMachine;
                newOrder.StatusMPS = order.StatusMPS;
                newOrder.FixtureWeight = order.FixtureWeight;
                newOrder.OrderMaterialSequence = order.OrderMaterialSequence;
                newOrder.ReportId = order.ReportId;
                newOrder.OrderId = order.Order_Id;

                newOrder.OpUnitTime = order.OpUnitTime;
                newOrder.OperatorStationId = order.OperatorStation_Id;
                newOrder.EstimatedAmount = order.EstimatedAmount;
                // Each timestamp follows the same pattern. The ?. skips both GetZoned and
                // TimeZone.GetTZ() when the value is null, so an absent EndTime stays null and the
                // time zone is resolved only for present values.
                newOrder.EndTime = order.EndTime?.GetZoned(order.TimeZone.GetTZ());
                newOrder.Completed = order.Completed;
                newOrder.Extra = order.Extra;
                newOrder.Flag = order.Flag;
                newOrder.UserId = order.UserId;
                newOrder.RiggTime = order.RiggTime;
                newOrder.Updated = order.Updated?.GetZoned(order.TimeZone.GetTZ());
                newOrder.ProductNo = order.ProductNo;
                newOrder.OrderNo = order.Order_No;
                newOrder.OEEGoal = order.OEEGoal;
                newOrder.PerformanceGoal = order.PerformanceGoal;
                newOrder.QualityGoal = order.QualityGoal;
                newOrder.ProdPlaceNotes = order.ProdPlaceNotes;
                newOrder.Description = order.Description;
                newOrder.ProdPlaceDes = order.ProdPlaceDes;
                newOrder.Notes = order.Notes;
                // A missing StartTime stays null here; no default value is substituted.
                newOrder.StartTime = order.StartTime?.GetZoned(order.TimeZone.GetTZ());
                newOrder.Active = order.Active;
                newOrder.First = order.First;
                newOrder.OpUnitTimeInclPlanningFactor = order.OpUnitTimeInclPlanningFactor;
                newOrder.SACodeId = order.SACode_Id;

                newOrder.AmountPerPulseStart = order.AmountPerPulseStart;

                // ExportDate is zoned like the other timestamps, while ExportStatus next to it is
                // copied unchanged.
                newOrder.ExportDate = order.ExportDate?.GetZoned(order.TimeZone.GetTZ());
                newOrder.ExportStatus = order.ExportStatus;
                newOrder.PercGreaterPlanned = order.PercGreaterPlanned;
                newOrder.PercLowerPlanned = order.PercLowerPlanned;
                newOrder.ToWorkCenter = order.ToWorkCenter;
                newOrder.NumberOfPersonsUsed = order.NumberOfPersonsUsed;
                newOrder.NumberOfPersonsPlanned = order.NumberOfPersonsPlanned;
                newOrder.Priority = order.Priority;
                newOrder.Imported = order.Imported?.GetZoned(order.TimeZone.GetTZ());
                // ProdTime_planned is treated as a timestamp and converted the same way as the
                // other dates.
                newOrder.ProdTimePlanned = order.ProdTime_planned?.GetZoned(order.TimeZone.GetTZ());
                newOrder.ReportNo = order.ReportNo;
                newOrder.EndTimePlanned = order.EndTime_planned?.GetZoned(order.TimeZone.GetTZ());
                newOrder.StartTimePlanned = order.StartTime_planned?.GetZoned(order.TimeZone.GetTZ());
                newOrder.UnitId = order.Unit_id;
                newOrder.ArticleDescription = order.ArticleDescription;
                newOrder.ArticleId = order.Article_Id;
                newOrder.AmountPerUnit = order.AmountPerUnit;
                newOrder.Second = order.Second;

                return newOrder;
            }
            return null;
        }

        /// <summary>
        /// Null input gives an empty list rather than null, so callers can enumerate the result
        /// directly. Each element still goes through the single-item Map, so a null element becomes
        /// a null entry. For example, [dto, null] maps to [detailed, null].
        /// </summary>
        public static List<OrderDetailed> Map(IEnumerable<OrderInfoDetailedDTO> order)
        {
            // Select is lazy, so ToList forces all of the mapping to happen here, once; Map binds
            // to the single-item overload.
            var orders = order?.Select(Map).ToList();
            return orders ?? new List<OrderDetailed>();
        }
    }
}
