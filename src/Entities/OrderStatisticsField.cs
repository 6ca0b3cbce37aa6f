/*
 * Names order statistic columns with explicit numbers running from 0 to 105 without gaps, so each
 * member's value equals its position, and a new member needs 106 to keep that. Code in this
 * namespace that writes OrderStatisticsField gets this enum, because its own namespace is searched
 * before the using directives; X reaches the same-named ASL.Services.Services.OverallStatistics
 * type only through the fully qualified name.
 */
using System.Net.NetworkInformation;
using System.Net.Sockets;
using ASL.Services;
using BRATAFEN.BL.Common.Extensions;
using ASL.Services.Services;
using ASL.Services.Services.OEE;
using ASL.Services.Services.OverallStatistics;
using BRATAFEN.Data.Entities;
using ASLClient.Entities;
using static BRATAFEN.BL.Common.Extensions.ExceptionUtils;

namespace ASLClient.Entities
{
    public enum OrderStatisticsField
    {
	    ProdPlace_Id = 0,
	    OperatorStation_Id = 1,
	    ScheduledTime = 2,
	    PlannedTime = 3,
	    NotPlanProd = 4,
	    AvailLoss = 5,
	    TechnicalAvailabilityLoss = 6,
	    SpeedLoss = 7,
	    ReworkLoss = 8,
	    SystemLoss = 9,
	    AvailTime = 10,
	    ProdTime = 11,
	    RunTime = 12,
	    TotalProducedAmountOEE = 13,
	    TotalScrappedAmountOEE = 14,
	    ApprovedAmountOEE = 15,
	    TotalProducedAmount = 16,
	    TotalScrappedAmount = 17,
	    ApprovedAmount = 18,
	    SpeedCalcLoss = 19,
	    EstimProdTime = 20,
	    Availability = 21,
	    /// <summary>
	    /// Each ratio from Availability to OEE sits next to a _capped twin that is one higher, for
	    /// example Availability 21 and Availability_capped 22.
	    /// </summary>
	    Availability_capped = 22,
	    Performance = 23,
	    Performance_capped = 24,
	    Quality = 25,
	    Quality_capped = 26,
	    OEE = 27,
	    OEE_capped = 28,
	    OEEGoal = 29,
	    AvailabilityGoal = 30,
	    PerformanceGoal = 31,
	    QualityGoal = 32,
	    GoalCycleTimeInSeconds = 33,
	    GoalCycleTimeInUnits = 34,
	    CycleTimeInSeconds = 35,
	    CycleTimeInUnits = 36,
	    SpeedGoalInSeconds = 37,
	    SpeedGoalInUnits = 38,
	    SpeedInSeconds = 39,
	    SpeedInUnits = 40,
	    AutoScrapOEE = 41,
	    PaceInSeconds = 42,
	    PaceInUnits = 43,
	    TotalTime = 44,
	    PaceGoalInSeconds = 45,
	    PaceGoalInUnits = 46,
	    AvailabilityPerformance = 47,
	    PerformanceLoss = 48,
	    QualityLoss = 49,
	    IEE = 50,
	    QualityRatio = 51,
	    TechnicalAvailability = 52,
	    TechnicalAvailabilityGoal = 53,
	    Article_Id = 54,
	    ArticleNumber = 55,
	    Notes = 56,
	    OrderNumber = 57,
	    UserId = 58,
	    Completed = 59,
	    EstimatedAmount = 60,
	    RiggTime = 61,
	    Active = 62,
	    ProductDescription = 63,
	    NumberOfPersonsCurrent = 64,
	    Priority = 65,
	    /// <summary>
	    /// CS1 through CS18 take the consecutive values 66 to 83.
	    /// </summary>
	    CS1 = 66,
	    CS2 = 67,
	    CS3 = 68,
	    CS4 = 69,
	    CS5 = 70,
	    CS6 = 71,
	    CS7 = 72,
	    CS8 = 73,
	    CS9 = 74,
	    CS10 = 75,
	    CS11 = 76,
	    CS12 = 77,
	    CS13 = 78,
	    CS14 = 79,
	    CS15 = 80,
	    CS16 = 81,
	    CS17 = 82,
	    CS18 = 83,
	    StartTime = 84,
	    EndTime = 85,
	    Loading = 86,
	    TEEP = 87,
	    ScrapLoss = 88,
		MachineGoalCycleTime = 89,
		MachineCycleTimeInSeconds = 90,
		MachineCycleTimeInUnits = 91,
	    MOTBF = 92,
	    MTBD = 93,
	    MTBF = 94,
	    MTTA = 95,
	    MTTR = 96,
	    MCBF = 97,
	    MPABF = 98,
	    /// <summary>
	    /// The median variants are split: cycle time sits at 99 and 100, speed at 104 and 105, and
	    /// AutoScrap, ChangeOverTimeSec and DowntimeOccasionCount lie between them.
	    /// </summary>
	    MedianCycleTimeInSeconds = 99,
	    MedianCycleTimeInUnits = 100,
	    AutoScrap = 101,
	    ChangeOverTimeSec = 102,
	    DowntimeOccasionCount = 103,
	    MedianSpeedInSeconds = 104,
	    MedianSpeedInUnits = 105,
    }
}
