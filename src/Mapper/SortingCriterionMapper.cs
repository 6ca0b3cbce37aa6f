/*
 * Converts a client sorting criterion over ArticleField into the ASL service's criterion type by
 * copying By, Culture and Order. A null criterion gives null.
 */
using BRATAFEN.BL.Common.Classes;

namespace ASLClient.Mapper
{
    public static class SortingCriterionMapper
    {
        public static ASL.Services.Articles.Filter.SortingCriterion<ASL.Services.Articles.ArticleField> MapToAsl(this SortingCriterion<ArticleField> crit)
        {
            if (crit != null)
            {
                return new ASL.Services.Articles.Filter.SortingCriterion<ASL.Services.Articles.ArticleField>
                {
                    By = crit.By,
                    Culture = crit.Culture,
                    Order = crit.Order,
                };
            }
            return null;
        }
    }
}
