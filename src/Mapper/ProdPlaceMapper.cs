/*
 * Translates production-place records from the service layer into the client's ProdPlace class,
 * copying the place's own fields, its Os-prefixed fields and its four goal values unchanged. Both
 * classes are named ProdPlace, so the client type is written fully qualified, while the bare name
 * refers to the service type brought in by the using directive.
 */
namespace ASLClient.Mapper
{
    using System.Collections.Generic;

    using ASL.Services.Services.ProductionPlace;

    /// <summary>
    /// The prod place mapper.
    /// </summary>
    public static class ProdPlaceMapper
    {
        /// <summary>
        /// The map.
        /// </summary>
        /// <param name="pp">
        /// The pp.
        /// </param>
        /// <returns>
        /// The <see cref="ProdPlace"/>.
        /// </returns>
        public static BRATAFEN.BL.Common.Classes.ProdPlace Map(ProdPlace pp)
        {
            // A null input gives a null output, and the list overload relies on this for each
            // element.
            if (pp != null)
            {
                return new BRATAFEN.BL.Common.Classes.ProdPlace
                {
                    ProdPlace_Id = pp.ProdPlace_Id,
                    Name = pp.Name,
                    Description = pp.Description,
                    Notes = pp.Notes,
                    Color = pp.Color,
                    UserId = pp.UserId,
                    OsId = pp.OsId,
                    OsName = pp.OsName,
                    OsDescription = pp.OsDescription,
                    OsNotes = pp.OsNotes,
                    OsColor = pp.OsColor,
                    OsUserId = pp.OsUserId,
                    AvailabilityGoal = pp.AvailabilityGoal,
                    PerformanceGoal = pp.PerformanceGoal,
                    QualityGoal = pp.QualityGoal,
                    OeeGoal = pp.OeeGoal
                };
            }

            return null;
        }

        /// <summary>
        /// The map.
        /// </summary>
        /// <param name="list">
        /// The list.
        /// </param>
        /// <returns>
        /// The <see cref="List{T}"/>.
        /// </returns>
        public static List<BRATAFEN.BL.Common.Classes.ProdPlace> Map(this IEnumerable<ProdPlace> list)
        {
            // A null sequence returns null, not an empty list. The method group Map binds to the
            // single-item overload, which is the only overload whose parameter takes one
            // ProdPlace.
            if (list == null) return null;
            return list.MapList(Map);
        }
    }
}
