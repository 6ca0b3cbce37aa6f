/*
 * Converts four kinds of service speed record into the shared Speed class. Second counts become
 * TimeSpans, and goal fields are filled from the record where it carries them. The plain SpeedDTO
 * has no goals, so its goal fields are zero, and the history DTO's nullable fields default to
 * zero. The factory division record puts its division id into ProdPlace_Id, and each list overload
 * sends its elements through MapList.
 */
using ASL.Services.Services.Speed;
using BRATAFEN.BL.Common.Classes;
using System.Collections.Generic;
using System;
using ASL.Client.Speed;

namespace ASLClient.Mapper
{
    public static class SpeedMapper
    {
        /// <summary>
        /// Goal span, goal units and goal cycle time are set to zero because SpeedDTO carries none;
        /// a CycleTime of 90 becomes a TimeSpan of 1 minute 30 seconds.
        /// </summary>
        public static Speed Map(SpeedDTO aslSpeed)
        {
            if (aslSpeed == null) return null;
            // TotalProducedAmount is narrowed to float by an explicit cast, so large or very
            // precise values can lose digits.
            return new Speed()
            {
                TimeCoef = aslSpeed.TimeCoef,
                SpeedTimeSpan = TimeSpan.FromSeconds(aslSpeed.SpeedInSeconds),
                SpeedInDefaultUnits = aslSpeed.Speed,
                CycleTime = TimeSpan.FromSeconds(aslSpeed.CycleTime),
                SpeedGoalTimeSpan = TimeSpan.Zero,
                SpeedGoalInUnits = 0,
                CycleTimeGoal = TimeSpan.Zero,
                AvailTime = TimeSpan.FromSeconds(aslSpeed.AvailTime),
                TotalProducedAmount = (float)aslSpeed.TotalProducedAmount,
                TimeLabel = aslSpeed.TimeLabel,
                ProdPlace_Id = aslSpeed.ProdPlace_Id,
                Units = aslSpeed.Units
            };
        }

        /// <summary>
        /// Each element goes through the SpeedDTO overload above.
        /// </summary>
        public static List<Speed> Map(IEnumerable<SpeedDTO> list) { return list.MapList(Map); }

        /// <summary>
        /// An extension method; all three goal fields are copied from the DTO, so none of the zero
        /// defaults of the SpeedDTO overload apply.
        /// </summary>
        public static Speed Map(this SpeedWithGoalDTO aslSpeed)
        {
            if (aslSpeed == null) return null;
            return new Speed()
            {
                TimeCoef = aslSpeed.TimeCoef,
                SpeedTimeSpan = TimeSpan.FromSeconds(aslSpeed.SpeedInSeconds),
                SpeedInDefaultUnits = aslSpeed.Speed,
                CycleTime = TimeSpan.FromSeconds(aslSpeed.CycleTime),
                SpeedGoalTimeSpan = TimeSpan.FromSeconds(aslSpeed.SpeedGoalInSeconds),
                SpeedGoalInUnits = aslSpeed.SpeedGoal,
                CycleTimeGoal = TimeSpan.FromSeconds(aslSpeed.CycleTimeGoal),
                AvailTime = TimeSpan.FromSeconds(aslSpeed.AvailTime),
                TotalProducedAmount = (float)aslSpeed.TotalProducedAmount,
                TimeLabel = aslSpeed.TimeLabel,
                ProdPlace_Id = aslSpeed.ProdPlace_Id,
                Units = aslSpeed.Units
            };
        }

        /// <summary>
        /// Each element goes through the SpeedWithGoalDTO overload.
        /// </summary>
        public static List<Speed> Map(IEnumerable<SpeedWithGoalDTO> list) { return list.MapList(Map); }

        /// <summary>
        /// A null speed, cycle time or goal falls back to 0 and gives a zero TimeSpan or zero
        /// units, so SpeedInSeconds null reads as TimeSpan.Zero. AvailTime and TotalProducedAmount
        /// are taken directly, with no null fallback or cast.
        /// </summary>
        public static Speed Map(this SpeedWithGoalHistoryDto aslSpeed)
        {
            if (aslSpeed == null) return null;
            return new Speed()
            {
                TimeCoef = aslSpeed.TimeCoef,
                SpeedTimeSpan = TimeSpan.FromSeconds(aslSpeed.SpeedInSeconds ?? 0),
                SpeedInDefaultUnits = aslSpeed.SpeedInUnits ?? 0,
                CycleTime = TimeSpan.FromSeconds(aslSpeed.CycleTime ?? 0),
                SpeedGoalTimeSpan = TimeSpan.FromSeconds(aslSpeed.SpeedGoalInSeconds ?? 0),
                SpeedGoalInUnits = aslSpeed.SpeedGoalInUnits ?? 0,
                CycleTimeGoal = TimeSpan.FromSeconds(aslSpeed.GoalCycleTime ?? 0),
                AvailTime = TimeSpan.FromSeconds(aslSpeed.AvailTime),
                TotalProducedAmount = aslSpeed.TotalProducedAmount,
                TimeLabel = aslSpeed.TimeLabel,
                ProdPlace_Id = aslSpeed.ProdPlace_Id,
                Units = aslSpeed.Units
            };
        }

        /// <summary>
        /// Each element goes through the history overload.
        /// </summary>
        public static List<Speed> Map(IEnumerable<SpeedWithGoalHistoryDto> list) { return list.MapList(Map); }

        /// <summary>
        /// Goals are copied as in the SpeedWithGoalDTO overload, but ProdPlace_Id receives
        /// FactoryDivisionId, so on these results that field holds a division id rather than a
        /// production place id.
        /// </summary>
        public static Speed Map(FactoryDivisionSpeedWithGoal aslSpeed)
        {
            if (aslSpeed == null) return null;
            return new Speed()
            {
                TimeCoef = aslSpeed.TimeCoef,
                SpeedTimeSpan = TimeSpan.FromSeconds(aslSpeed.SpeedInSeconds),
                SpeedInDefaultUnits = aslSpeed.Speed,
                CycleTime = TimeSpan.FromSeconds(aslSpeed.CycleTime),
                SpeedGoalTimeSpan = TimeSpan.FromSeconds(aslSpeed.SpeedGoalInSeconds),
                SpeedGoalInUnits = aslSpeed.SpeedGoal,
                CycleTimeGoal = TimeSpan.FromSeconds(aslSpeed.CycleTimeGoal),
                AvailTime = TimeSpan.FromSeconds(aslSpeed.AvailTime),
                TotalProducedAmount = (float)aslSpeed.TotalProducedAmount,
                TimeLabel = aslSpeed.TimeLabel,
                ProdPlace_Id = aslSpeed.FactoryDivisionId,
                Units = aslSpeed.Units
            };
        }

        /// <summary>
        /// An extension overload; each element goes through the factory division Map.
        /// </summary>
        public static List<Speed> Map(this IEnumerable<FactoryDivisionSpeedWithGoal> list) { return list.MapList(Map); }
    }
}
