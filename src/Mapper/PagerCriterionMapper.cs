namespace ASLClient.Mapper
{
    using ASL.Services.Articles.Filter;

    /// <summary>
    /// The pager criterion mapper.
    /// </summary>
    public static class PagerCriterionMapper
    {
        /// <summary>
        /// The map to asl.
        /// </summary>
        /// <param name="crit">
        /// The crit.
        /// </param>
        /// <returns>
        /// The <see cref="PagerCriterion"/>.
        /// </returns>
        public static PagerCriterion MapToAsl(this BRATAFEN.BL.Common.Classes.PagerCriterion crit)
        {
            // A null criterion maps to null rather than to default paging.
            if (crit != null)
            {
                // Page number and page size are copied without checks, so any range rules apply to
                // the values as they come in.
                return new PagerCriterion
                {
                    ItemsPerPage = crit.ItemsPerPage,
                    PageNumber = crit.PageNumber
                };
            }

            return null;
        }
    }
}
