/*
 * Gives each member of a second AsyncService enum a Map attribute listing MachineInfoConfigFields
 * values; this enum is separate from ASLClient.AsyncService because it sits in another namespace.
 * Members carry no explicit numbers, so they count from zero in declaration order: ppStatus is 0,
 * amountOrder 1 and todayMachineDetailedOrders 24. Names shared with the other enum do not share
 * numbers, since amountOrder is 0 there and 1 here, so an integer cast between the two gives a
 * different member. Many fields repeat across members, and orderInfo holds the whole field set of
 * several narrower members.
 */
using ASL.Services;
using BRATAFEN.Data.Entities;


namespace ASLClient.DtoMachineInfo
{
	enum AsyncService
	{
		/// <summary>
		/// Lists the machine's address, name and operator station fields; none of these three
		/// appears under any other member.
		/// </summary>
		[Map
			(
				MachineInfoConfigFields.MacIp,
				MachineInfoConfigFields.MacName,
				MachineInfoConfigFields.OperatorStation_Id
			)]
		ppStatus,

		/// <summary>
		/// Nine of these eleven fields also sit under orderInfo; the last three,
		/// ExprAvailabilityFrame, MachineGoalAvailability and QueueCount, are exactly the set under
		/// todayMachineDetailedOrders, so a change to that trio may be needed in both places.
		/// </summary>
		[Map
			(
				MachineInfoConfigFields.ArticleName,
				MachineInfoConfigFields.Operator,
				MachineInfoConfigFields.TotalProducedWithingOrder,
				MachineInfoConfigFields.FullOrPartialPlanned,
				MachineInfoConfigFields.OrderPriority,
				MachineInfoConfigFields.RequestedQuantity,
				MachineInfoConfigFields.ExprOrderStop,
				MachineInfoConfigFields.GoodProductionWithinOrder,
				MachineInfoConfigFields.ExprAvailabilityFrame,
				MachineInfoConfigFields.MachineGoalAvailability,
				MachineInfoConfigFields.QueueCount
			)]
		amountOrder,

		/// <summary>
		/// Contains every field of amountOrderToday, amountActiveOrders, paceLastHour,
		/// paceLast5Min, productivity, changeOver, timeOverhead, cycleTimeMachine,
		/// timeUsedWithinCurrentCycle and both orderEndTimeEstimated members, so adding a field to
		/// one of those without adding it here means orderInfo no longer covers it.
		/// </summary>
		[Map
			(
				MachineInfoConfigFields.TimeToNow,
				MachineInfoConfigFields.ProducedAmountWithinWorkTime,
				MachineInfoConfigFields.CycleTimeLastUnits2,
				MachineInfoConfigFields.PartialTime,
				MachineInfoConfigFields.ArticleName,
				MachineInfoConfigFields.ExpectedArticleAmount,
				MachineInfoConfigFields.ChangeOverTimeSec,
				MachineInfoConfigFields.ExprLossInWithinOrder,
				MachineInfoConfigFields.ExprPaceLast5Min,
				MachineInfoConfigFields.ArticleNumber,
				MachineInfoConfigFields.ExprOrderPlannedTime,
				MachineInfoConfigFields.OrderPriority,
				MachineInfoConfigFields.ExprProdTimeWithinCs,
				MachineInfoConfigFields.ArticleName,
				MachineInfoConfigFields.Operator,
				MachineInfoConfigFields.TotalProducedWithingOrder,
				MachineInfoConfigFields.FullOrPartialPlanned,
				MachineInfoConfigFields.ExprOrderActiveCountSite,
				MachineInfoConfigFields.ExprSpeedLast5Min,
				MachineInfoConfigFields.WasEndTimeEstimated,
				MachineInfoConfigFields.WasEndTimeEstimatedNow,
				MachineInfoConfigFields.ExprANProductivity,
				MachineInfoConfigFields.ExprSpeedLast1Hour,
				MachineInfoConfigFields.ExprCycleTimeMachine,
				MachineInfoConfigFields.CurrShift,
				MachineInfoConfigFields.Task_Name,
				MachineInfoConfigFields.ExprOEEWithinCS,
				MachineInfoConfigFields.RequestedQuantity,
				MachineInfoConfigFields.GoodProductionWithinOrder,
				MachineInfoConfigFields.QueueCount,
				MachineInfoConfigFields.ExprOrderStop
			)]
		orderInfo,

		/// <summary>
		/// Team_Name appears under no other member.
		/// </summary>
		[Map
			(
				MachineInfoConfigFields.Team_Name
			)]
		teamInfo,

		/// <summary>
		/// Lists the one-hour speed expression, the same field orderInfo carries; no pace field is
		/// listed.
		/// </summary>
		[Map
			(
				MachineInfoConfigFields.ExprSpeedLast1Hour
			)]
		paceLastHour,

		/// <summary>
		/// Lists the five-minute speed expression, while ExprPaceLast5Min is listed under
		/// productivity instead.
		/// </summary>
		[Map
			(
				MachineInfoConfigFields.ExprSpeedLast5Min
			)]
		paceLast5Min,

		/// <summary>
		/// Pairs the order-scoped OEE expression with WasOee; oeeWeek and oeeShift follow the same
		/// Expr plus Was pattern for their scopes.
		/// </summary>
		[Map
			(
				MachineInfoConfigFields.ExprOEEWithinOrder,
				MachineInfoConfigFields.WasOee
			)]
		oeeOrder,
		[Map
			(
				MachineInfoConfigFields.ExprOEEWithinWeek,
				MachineInfoConfigFields.WasOeeWeek
			)]
		oeeWeek,

		[Map
			(
				MachineInfoConfigFields.ExprOEEWithinShift,
				MachineInfoConfigFields.WasOeeShift
			)]
		oeeShift,

		/// <summary>
		/// ExprCycleTimeMachine is shared with orderInfo and timeUsedWithinCurrentCycle, while the
		/// other two fields belong to this member alone.
		/// </summary>
		[Map
			(
				MachineInfoConfigFields.CurrCycleTimeMachine,
				MachineInfoConfigFields.ExprCycleTimeWithinOrder,
				MachineInfoConfigFields.ExprCycleTimeMachine
			)]
		cycleTimeCurrentOrder,

		/// <summary>
		/// This member and the next two each hold one cycle-time expression for a single span: the
		/// last hour, the current Cs and today.
		/// </summary>
		[Map
			(
				MachineInfoConfigFields.ExprCycleTimeLastHour
			)]
		cycleTimeLastHour,

		[Map
			(
				MachineInfoConfigFields.ExprCycleTimeWithinCs
			)]
		cycleTimeCurrentShift,

		[Map
			(
				MachineInfoConfigFields.ExprCycleTimeToday
			)]
		cycleTimeToday,

		/// <summary>
		/// The largest set, spanning order, shift, week, last-hour and Cs scopes plus goal values;
		/// WasAmount and WasAmountToday appear only here, and QueueCount and ArticleName are
		/// absent, so it does not contain orderInfo.
		/// </summary>
		[Map
			(
				MachineInfoConfigFields.ProducedAmountWithinCs,
				MachineInfoConfigFields.ExprPlannedTimeWithinCs,
				MachineInfoConfigFields.ExprAutoScrapWithinCs,
				MachineInfoConfigFields.ExprAmountOKWithinCs,
				MachineInfoConfigFields.ExprAmountWasteWithinCs,
				MachineInfoConfigFields.ExprDataCollectionTimeWithinCs,
				MachineInfoConfigFields.ExprSpeedWithinCs,
				MachineInfoConfigFields.ExprAutoScrapWithinOrder,
				MachineInfoConfigFields.ExprProductionTimeWithinOrder,
				MachineInfoConfigFields.ExprPlannedTimeWithinOrder,
				MachineInfoConfigFields.ExprPaceWithinCs,
				MachineInfoConfigFields.CurrSpeedInUnits2,
				MachineInfoConfigFields.CurrPaceInUnits2,
				MachineInfoConfigFields.AmountAvailableForAnotherOrder,
				MachineInfoConfigFields.GoalOrderEndTime,
				MachineInfoConfigFields.CurrOperator_Id,
				MachineInfoConfigFields.CurrNotProdMessage_Id,
				MachineInfoConfigFields.NotPlanProdRemark,
				MachineInfoConfigFields.ExprCycleTimeUser,
				MachineInfoConfigFields.DuplicatedOrders,
				MachineInfoConfigFields.ExprEstimProdTimeLoss,
				MachineInfoConfigFields.ExprAvailLoss,
				MachineInfoConfigFields.ExprTottimeCalculLoss_CS,
				MachineInfoConfigFields.ExprReworkLoss,
				MachineInfoConfigFields.ExprWeekScheduledTime,
				MachineInfoConfigFields.ExprWeekAvailTime,
				MachineInfoConfigFields.ExprWeekProdTime,
				MachineInfoConfigFields.ExprWeekPlannedTime,
				MachineInfoConfigFields.ExprSpeedLossWeek,
				MachineInfoConfigFields.ExprReworkLossWeek,
				MachineInfoConfigFields.ExprIEEWeek,
				MachineInfoConfigFields.ExprShiftScheduledTime,
				MachineInfoConfigFields.ExprShiftAvailTime,
				MachineInfoConfigFields.ExprShiftProdTime,
				MachineInfoConfigFields.ExprShiftPlannedTime,
				MachineInfoConfigFields.ExprSpeedLossShift,
				MachineInfoConfigFields.ExprReworkLossShift,
				MachineInfoConfigFields.ExprIEEShift,
				MachineInfoConfigFields.ExprOrderAvailTime,
				MachineInfoConfigFields.ExprOrderProdTime,
				MachineInfoConfigFields.ExprSpeedLossOrder,
				MachineInfoConfigFields.ExprReworkLossOrder,
				MachineInfoConfigFields.ExprIEEOrder,
				MachineInfoConfigFields.SpeedInUnits2,
				MachineInfoConfigFields.PaceInUnits2,
				MachineInfoConfigFields.CurrSpeedLastUnits2Calc,
				MachineInfoConfigFields.CurrPaceLast5Minutes2Units,
				MachineInfoConfigFields.CurrAutoScrapAmountInCs,
				MachineInfoConfigFields.ExprPlannedTimeLastHour,
				MachineInfoConfigFields.ExprOEELastHour,
				MachineInfoConfigFields.ExprAvailLossLastHour,
				MachineInfoConfigFields.ExprEstimProdTimeLossLastHour,
				MachineInfoConfigFields.ExprTottimeCalculLossLastHour,
				MachineInfoConfigFields.ExprReworkLossLastHour,
				MachineInfoConfigFields.GoalOEE,
				MachineInfoConfigFields.MachineGoalAvailabilityPeriod,
				MachineInfoConfigFields.MachineGoalPerformancePeriod,
				MachineInfoConfigFields.MachineGoalQualityPeriod,
				MachineInfoConfigFields.GoalSpeedInSeconds,
				MachineInfoConfigFields.GoalSpeedInUnits,
				MachineInfoConfigFields.GoalSpeedInUnits2,
				MachineInfoConfigFields.GoalCycleTimeInSeconds,
				MachineInfoConfigFields.GoalCycleTimeInUnits,
				MachineInfoConfigFields.GoalCycleTimeInUnits2,
				MachineInfoConfigFields.ExprTEEP,
				MachineInfoConfigFields.ExprTEEPWeek,
				MachineInfoConfigFields.ExprTEEPLastHour,
				MachineInfoConfigFields.Notes,
				MachineInfoConfigFields.BarcodeOrderNumber,
				MachineInfoConfigFields.ExprPwRestInCS,
				MachineInfoConfigFields.ExprSpeedLossCS,
				MachineInfoConfigFields.ExprReworkLossCS,
				MachineInfoConfigFields.ExprSystemLossCS,
				MachineInfoConfigFields.ExprOEEWithinLastHour,
				MachineInfoConfigFields.GoalPaceInUnits2,
				MachineInfoConfigFields.PaceLast1HourUnits2,
				MachineInfoConfigFields.Unit,
				MachineInfoConfigFields.SpeedInUnits,
				MachineInfoConfigFields.PaceInUnits,
				MachineInfoConfigFields.CurrProdTimeLastHour,
				MachineInfoConfigFields.ExprSetupLossLastHour,
				MachineInfoConfigFields.ExprPaceLast1Hour,
				MachineInfoConfigFields.ExprWeekSetupLoss,
				MachineInfoConfigFields.ExprSetupLossShift,
				MachineInfoConfigFields.ExprSetupLossOrder,
				MachineInfoConfigFields.ExprSetupLoss,
				MachineInfoConfigFields.ExprSetupLossWeek,
				MachineInfoConfigFields.ChangeOverStart,
				MachineInfoConfigFields.ChangeOverEnd,
				MachineInfoConfigFields.ExprChangeOverTime,
				MachineInfoConfigFields.ExprAvailabilityWithinCs,
				MachineInfoConfigFields.ExprSpeedLossLastHour,
				MachineInfoConfigFields.WasAmount,
				MachineInfoConfigFields.WasAmountToday,
				MachineInfoConfigFields.MachineGoalMTTFound,
				MachineInfoConfigFields.NextOrder_Id,
				MachineInfoConfigFields.ExprSystemLossLastHour,
				MachineInfoConfigFields.ExprSystemLossWeek,
				MachineInfoConfigFields.ExprSystemLossShift,
				MachineInfoConfigFields.ExprSystemLossOrder
			)]
		orderHistoricalCsFields,

		/// <summary>
		/// Both fields are also in orderInfo; QueueCount also appears under amountOrder and
		/// todayMachineDetailedOrders.
		/// </summary>
		[Map
			(
				MachineInfoConfigFields.ExprOrderActiveCountSite,
				MachineInfoConfigFields.QueueCount
			)]
		amountOrderToday,

		/// <summary>
		/// This member and the next each hold one of orderInfo's Was end-time fields, the one at
		/// start and the one for now.
		/// </summary>
		[Map
			(
				MachineInfoConfigFields.WasEndTimeEstimated
			)]
		orderEndTimeEstimatedAtStart,

		[Map
			(
				MachineInfoConfigFields.WasEndTimeEstimatedNow
			)]
		orderEndTimeEstimatedNow,

		/// <summary>
		/// Lists the five-minute pace expression, whereas ExprANProductivity is listed under
		/// timeOverhead.
		/// </summary>
		[Map
			(
				MachineInfoConfigFields.ExprPaceLast5Min
			)]
		productivity,

		/// <summary>
		/// ChangeOverTimeSec is also in orderInfo; orderHistoricalCsFields carries ChangeOverStart,
		/// ChangeOverEnd and ExprChangeOverTime instead.
		/// </summary>
		[Map
			(
				MachineInfoConfigFields.ChangeOverTimeSec
			)]
		changeOver,

		[Map
			(
				MachineInfoConfigFields.ExprANProductivity
			)]
		timeOverhead,

		/// <summary>
		/// All five fields are also in orderInfo: article number, order planned time, task name and
		/// two Cs-scoped expressions.
		/// </summary>
		[Map
			(
				MachineInfoConfigFields.ArticleNumber,
				MachineInfoConfigFields.ExprOrderPlannedTime,
				MachineInfoConfigFields.Task_Name,
				MachineInfoConfigFields.ExprProdTimeWithinCs,
				MachineInfoConfigFields.ExprOEEWithinCS
			)]
		amountActiveOrders,

		/// <summary>
		/// Lists CycleTimeLastUnits2, while the field named ExprCycleTimeMachine goes to
		/// timeUsedWithinCurrentCycle below.
		/// </summary>
		[Map
			(
				MachineInfoConfigFields.CycleTimeLastUnits2
			)]
		cycleTimeMachine,

		[Map
			(
				MachineInfoConfigFields.ExprCycleTimeMachine
			)]
		timeUsedWithinCurrentCycle,

		/// <summary>
		/// StartTime, EndTime and ProdTime appear under no other member.
		/// </summary>
		[Map
			(
				MachineInfoConfigFields.StartTime,
				MachineInfoConfigFields.EndTime,
				MachineInfoConfigFields.ProdTime
			)]
		todayMachineOrder,

		/// <summary>
		/// Last member, numbered 24; its three fields are the tail of amountOrder's list.
		/// </summary>
		[Map
			(
				MachineInfoConfigFields.ExprAvailabilityFrame,
				MachineInfoConfigFields.MachineGoalAvailability,
				MachineInfoConfigFields.QueueCount
			)]
		todayMachineDetailedOrders,
    }
}
