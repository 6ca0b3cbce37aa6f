/*
 * Builds one machine-info page object from many separately fetched service results for a
 * production place. Any input may be null, and each field then falls back to null, an empty
 * string, zero or the enum default. Map fills the object in a single initializer and afterwards
 * derives the remaining-amount fields from values already set there. GetAmountPerUnit turns
 * approved amounts into pieces, and MapState turns status codes into the page state.
 */
using ASL.Services.Services.ChangeOver;
using ASL.Services.Services.OEE;
using ASL.Services.Services.OrderCs;
using ASL.Services.Services.OrderEndTime;
using ASL.Services.Services.OrderInfo;
using ASL.Services.Services.Pace;
using ASL.Services.Services.Productivity;
using ASL.Services.Services.TeamInfo;
using ASL.Services.Services.TimeOverhead;
using ASL.Services.Services.ProductionTime;
using ASL.Services.Services.Speed;
using BRATAFEN.BL.Common.Classes;
using System.Collections.Generic;
using System.Linq;
using ASL.Services.Services.Amount;
using ASL.Services.Services.OverallStatistics;
using System;

namespace ASLClient.Mapper
{
    public static class DtoPageMachineInfoMapper
    {
        public static DtoPageMachineInfo Map(ProdPlaceStatus ppData, List<OrderInfoDetailedDTO> orderData, TeamInfoDTO teamData,
            List<AmountDTO> amountActiveOrdersData, AmountDTO amountPerOrderData, AmountDTO todayMachineOrder, List<OrderStatistics> todayMachineDetailedOrders,
            List<OrderEndTimeDTO> orderEndTimeAtStartData, List<OrderEndTimeEstimatedNow> orderEndTimeNowData,
            List<ProductivityDTO> productivityData, PaceWithGoalDTO paceLast1HData, PaceWithGoalDTO paceLast5minData,
            OEEDTO oeeOrderData, OEEDTO oeeWeekData, OEEDTO oeeShiftData, SpeedWithGoalDTO cycleTimeCurrentOrderData,
            SpeedWithGoalDTO cycleTimeLastHourData, SpeedWithGoalDTO cycleTimeCurrentShiftData, SpeedWithGoalDTO cycleTimeTodayData, SpeedDTO cycleTimeMachineData,
            ChangeOverTimeDTO changeOverData, TimeOverheadDTO timeOverheadData, OrderCSHistoricalValuesDTO orderCsData,
            PlanProdTimeOfActiveCycle timeUsedWithinCurrentCycle)
        {
            // The first entry of orderData is taken as the current order, so the list's order
            // decides which order number, product, place name and unit time are shown.
            var currentOrder = orderData?.FirstOrDefault();

            // When orderData is null the lifted comparison is false, so a missing list counts as a
            // single order.
            var multipleOrders = orderData?.Count() > 1;

            // This suffix is appended to the order and article numbers to show that more than one
            // order is active.
            string multipleOrdersTitle = multipleOrders ? ", ..." : "";

            // Goals fall back across sources: the OEE and availability goals try order, then week,
            // then shift, and the current-order cycle goal prefers the order's OpUnitTime.
            // Productivity is the first entry's TotalProductivity times 3600, so 0.5 gives 1800.
            // PlannedChangeOver takes the largest RiggTime unless the current order's
            // MultipleOrdersType is 1. When every order has type 2, MachineCycleTimeGoal combines
            // the goals as parallel rates, so goals 10 and 20 give 1/(0.1+0.05), about 6.67.
            // Otherwise it is their average.
            var dto = new DtoPageMachineInfo()
            {
                State = ppData != null ? MapState(ppData.CalendarStatus, ppData.Status, ppData.DTOBeginTime != null) : default(ProdplaceState),
                TeamName = teamData?.TeamName ?? "",

                ApprovedAmount = amountPerOrderData?.ApprovedAmount,
                ProducedAmount = amountPerOrderData?.TotalProducedAmount,
                ScrappedAmount = amountPerOrderData?.ScrappedAmount,
                AmountUnits = amountPerOrderData?.Units,
                PaceLast1Hour = paceLast1HData?.Pace,
                Units = paceLast1HData?.Units ?? paceLast5minData?.Units,
                PaceLast1HourGoal = paceLast1HData?.PaceGoal,

                PaceLast5Min = paceLast5minData?.Pace,
                PaceLast5MinGoal = paceLast5minData?.PaceGoal,

                OEEGoal = oeeOrderData?.OEEGoal ?? oeeWeekData?.OEEGoal ?? oeeShiftData?.OEEGoal,
                AvailabilityGoal = oeeOrderData?.AvailabilityGoal ?? oeeWeekData?.AvailabilityGoal ?? oeeShiftData?.AvailabilityGoal,

                OEEOrder = oeeOrderData?.OEE_capped,
                AvailabilityOrder = oeeOrderData?.Availability_capped,
                OEEWeek = oeeWeekData?.OEE_capped,
                AvailabilityWeek = oeeWeekData?.Availability_capped,
                OEETeam = oeeShiftData?.OEE_capped,
                AvailabilityTeam = oeeShiftData?.Availability_capped,

                CycleTimeCurrentOrder = cycleTimeCurrentOrderData?.CycleTime,
                CycleTimeCurrentOrderGoal = currentOrder?.OpUnitTime ?? cycleTimeCurrentOrderData?.CycleTimeGoal,
                SpeedCurrentOrder = cycleTimeCurrentOrderData?.Speed,
                SpeedGoal = cycleTimeCurrentOrderData?.SpeedGoal,
                CycleTimeLastHour = cycleTimeLastHourData?.CycleTime,
                CycleTimeLastHourGoal = cycleTimeLastHourData?.CycleTimeGoal,
                CycleTimeCurrentShift = cycleTimeCurrentShiftData?.CycleTime,
                CycleTimeCurrentShiftGoal = cycleTimeCurrentShiftData?.CycleTimeGoal,
                CycleTimeToday = cycleTimeTodayData?.CycleTime,
                CycleTimeTodayGoal = cycleTimeTodayData?.CycleTimeGoal,

                ProducedAmountToday = todayMachineDetailedOrders?.Where(o => o.Order_Id == amountPerOrderData?.PeriodKeyId).Select(s => s?.TotalProducedAmount).FirstOrDefault(),
                ProducedMachineAmountToday = todayMachineOrder?.TotalProducedAmount,
                ScrappedAmountToday = todayMachineOrder?.ScrappedAmount,
                ApprovedAmountToday = todayMachineOrder?.ApprovedAmount,

                ProducedTodayMachinePieces = todayMachineDetailedOrders?.Sum(s =>
                {
                    // A zero AmountPerUnit is replaced by 1, so such orders count one-for-one. For
                    // example, 120 produced at 12 per unit gives 10 pieces.
                    var amount = s.TotalProducedAmount;
                    var amountPerUnit = s.AmountPerUnit == 0f ? 1f : s.AmountPerUnit;
                    // Returning null leaves this entry out of the total, since Sum over nullable
                    // values skips nulls.
                    if (amount == null || amountPerUnit == null)
                        return null;
                    return amount.Value / amountPerUnit;
                }),

                ApprovedTodayMachinePieces = todayMachineDetailedOrders?.Sum(s =>
                {
                    // Same per-entry conversion as the produced pieces above, applied to the
                    // approved amount.
                    var amount = s.ApprovedAmount;
                    var amountPerUnit = s.AmountPerUnit == 0f ? 1f : s.AmountPerUnit;
                    if (amount == null || amountPerUnit == null)
                        return null;
                    return amount.Value / amountPerUnit;
                }),

                IdealOrderEndTime = orderEndTimeAtStartData?.Max(f => f.CalculatedEndTime),
                CalculatedOrderEndTime = orderEndTimeNowData?.Max(f => f.CalculatedEndTime),

                ChangeOver = changeOverData?.ChangeOverTime,
                TimeOverhead = timeOverheadData?.TimeOverhead,

                MachineCycleTime = cycleTimeMachineData?.MachineCycleTime,

                Productivity = 3600f * (productivityData?.FirstOrDefault()?.TotalProductivity ?? 0),
                TimeUsedWithinCurrentCycle = timeUsedWithinCurrentCycle?.PlanProdTime?.TotalSeconds,

                ProdPlaceId = ppData?.ProdPlace_Id ?? 0,
                ProdPlaceName = currentOrder?.ProdPlaceDes ?? "",
                Duration = ppData?.Duration,
                DTTypeName = ppData?.DTOBeginTime == null ? null : ppData.DTTypeNameLocalized,
                DtoStartTime = ppData?.DTOBeginTime?.ToDateTimeUnspecified(),

                HasMultipleOrders = multipleOrders,
                OrderNo = currentOrder?.Order_No + multipleOrdersTitle,
                ArticleNo = currentOrder?.ProductNo + multipleOrdersTitle,
                EstimatedAmount = orderData?.Sum(o => o.EstimatedAmount),
                EstimatedAmountPieces = orderData?.Sum(o => (o.EstimatedAmount ?? 0) / (o.AmountPerUnit == 0 ? 1 : o.AmountPerUnit)),
                PlannedOrderEndTime = orderData?.Max(f => f.EndTime_planned),
                PlannedChangeOver = (currentOrder?.MultipleOrdersType ?? 0) != 1 ? orderData?.Max(o => o.RiggTime) ?? 0 : 0,
                AmountPerUnitCurrentOrder = currentOrder?.AmountPerUnit,
                MachineCycleTimeGoal = orderData?.All(o => o.MultipleOrdersType == 2) != true
                    ? orderData?.Average(o => o.GoalCycleTimeMachine)
                    : 1 / orderData?.Sum(o => 1 / o.GoalCycleTimeMachine),
                OrderStartTime = orderData?.Min(f => f.StartTime),
                ApprovedAmountPieces = amountActiveOrdersData?.Sum(a =>
                {
                    // Each active order's approved amount is divided by the unit size of the order
                    // whose id matches its PeriodKeyId. A missing PeriodKeyId is looked up as id
                    // 0.
                    return a.ApprovedAmount / GetAmountPerUnit(orderData, a.PeriodKeyId ?? 0);
                }),
                CsFields = OrderCSHistoricalMapper.Map(orderCsData)
            };

            // These run after the initializer because they read fields set there. If either
            // operand is null the result is null. For example, 500 estimated minus 320 approved
            // leaves 180.
            dto.LeftOnOrderPieces = dto.EstimatedAmountPieces - dto.ApprovedAmountPieces;
            dto.LeftOnOrder = dto.EstimatedAmount - dto.ApprovedAmount;

            return dto;
        }

        /// <summary>
        /// Finds the order by id and returns its AmountPerUnit. It returns 1 when the list is null,
        /// no order matches or the size is 0, so the caller's division never uses zero.
        /// </summary>
        private static double GetAmountPerUnit(List<OrderInfoDetailedDTO> orderData, long orderId)
        {
            var order = orderData?.FirstOrDefault(o => o.Order_Id == orderId);
            if (order != null && order.AmountPerUnit != 0)
            {
                return order.AmountPerUnit;
            }

            return 1;
        }

        /// <summary>
        /// Translates the numeric calendar and place status codes into the page state. hasDto is
        /// true when the place has a downtime begin time.
        /// </summary>
        private static ProdplaceState MapState(int calendarStatus, int ppStatus, bool hasDto)
        {
            // A calendar status of 0 gives Stopped whatever the place status is.
            if (calendarStatus != 0)
            {
                if (ppStatus == 1) return ProdplaceState.Running;
                // Status 0 or 2 only counts as downtime while a downtime record is open. Without
                // one, the place shows as Stopped.
                if ((ppStatus == 0 || ppStatus == 2) && hasDto) return ProdplaceState.Downtime;
                return ProdplaceState.Stopped;
            }
            else
            {
                return ProdplaceState.Stopped;
            }
        }
    }
}
