/*
 * Copies pace-and-goal DTOs from the service layer into client PaceWithGoal objects field for
 * field, with no defaults or conversions, either singly or as a sequence.
 */
namespace ASLClient.Mapper
{
    using System.Collections.Generic;

    using ASL.Services.Services.Pace;

    using BRATAFEN.BL.Common.Classes;

    /// <summary>
    /// The pace with goal mapper.
    /// </summary>
    public static class PaceWithGoalMapper
    {
        /// <summary>
        /// The map.
        /// </summary>
        /// <param name="asl">
        /// The asl.
        /// </param>
        /// <returns>
        /// The <see cref="PaceWithGoal"/>.
        /// </returns>
        public static PaceWithGoal Map(PaceWithGoalDTO asl)
        {
            // A null DTO maps to null; the list overload sends each element through this check.
            if (asl != null)
            {
                return new PaceWithGoal
                {
                    ApprovedAmount = asl.ApprovedAmount,
                    CycleTimeGoal = asl.CycleTimeGoal,
                    Pace = asl.Pace,
                    PaceGoal = asl.PaceGoal,
                    PaceGoalInSeconds = asl.PaceGoalInSeconds,
                    PaceInSeconds = asl.PaceInSeconds,
                    PlannedProductionTime = asl.PlannedProductionTime,
                    ScheduledTime = asl.ScheduledTime,
                    TimeCoef = asl.TimeCoef,
                    TimeLabel = asl.TimeLabel,
                    Units = asl.Units,
                    ProdPlace_Id = asl.ProdPlace_Id
                };
            }

            return null;
        }

        /// <summary>
        /// Unlike the prod-place and order-stat list mappers, this overload is not an extension
        /// method and has no null guard. A null list is therefore handled only as far as MapList
        /// handles it.
        /// </summary>
        public static List<PaceWithGoal> Map(IEnumerable<PaceWithGoalDTO> list)
        {
            return list.MapList(Map);
        }
    }
}
