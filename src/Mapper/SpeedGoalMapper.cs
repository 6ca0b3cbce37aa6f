/*
 * Maps ASL speed-goal DTOs into SpeedGoal objects, renaming SpeedGoal to SpeedValueGoal and
 * ProdPlace_Id to Prodplace_Id. A null DTO gives null.
 */
using ASL.Services.Services.SpeedGoal;
using BRATAFEN.BL.Common.Classes;
using System.Collections.Generic;

namespace ASLClient.Mapper
{
    public static class SpeedGoalMapper
    {
        public static SpeedGoal Map(SpeedGoalDTO asl)
        {
            if (asl != null)
            {
                return new SpeedGoal
                {
                    CycleTimeGoal = asl.CycleTimeGoal,
                    SpeedGoalInSeconds = asl.SpeedGoalInSeconds,
                    SpeedValueGoal = asl.SpeedGoal,
                    TimeLabel = asl.TimeLabel,
                    Units = asl.Units,
                    Prodplace_Id = asl.ProdPlace_Id
                };
            }
            return null;
        }

        /// <summary>
        /// Each element goes through the single-DTO overload via MapList.
        /// </summary>
        public static List<SpeedGoal> Map(IEnumerable<SpeedGoalDTO> list)
        {
            return list.MapList(Map);
        }
    }
}
