/*
 * Translates the common article filter criteria into their ASL service equivalents. There is one
 * overload per criterion kind, plus a base-type overload that dispatches on the runtime type and a
 * list extension. Each concrete overload copies By and Condition; number and string criteria also
 * copy Value, and string criteria also copy Culture. Null input gives null.
 */
using ASL.Services.Articles.Filter;
using BRATAFEN.BL.Common;
using System.Collections.Generic;
using ArticleField = BRATAFEN.BL.Common.Classes.ArticleField;
using ASLArticleField = ASL.Services.Articles.ArticleField;

namespace ASLClient.Mapper
{
  public static class FilterCriterionMapper
  {
    public static BooleanFilterCriterion<ASLArticleField> MapToAsl(BRATAFEN.BL.Common.Classes.BooleanFilterCriterion<ArticleField> crit)
    {
      BooleanFilterCriterion<ASLArticleField> asl = null;
      if (crit != null)
      {
        asl = new BooleanFilterCriterion<ASLArticleField>
        {
          By = crit.By,
          Condition = crit.Condition
        };
      }
      return asl;
    }

    public static NumberFilterCriterion<ASLArticleField> MapToAsl(BRATAFEN.BL.Common.Classes.NumberFilterCriterion<ArticleField> crit)
    {
      NumberFilterCriterion<ASLArticleField> asl = null;
      if (crit != null)
      {
        asl = new NumberFilterCriterion<ASLArticleField>
        {
          By = crit.By,
          Condition = crit.Condition,
          Value = crit.Value
        };
      }
      return asl;
    }

    public static StringFilterCriterion<ASLArticleField> MapToAsl(BRATAFEN.BL.Common.Classes.StringFilterCriterion<ArticleField> crit)
    {
      StringFilterCriterion<ASLArticleField> asl = null;
      if (crit != null)
      {
        asl = new StringFilterCriterion<ASLArticleField>
        {
          By = crit.By,
          Condition = crit.Condition,
          Culture = crit.Culture,
          Value = crit.Value
        };
      }
      return asl;
    }

    public static FilterCriterion<ASLArticleField> MapToAsl(BRATAFEN.BL.Common.Classes.FilterCriterion<ArticleField> crit)
    {
      // Each pattern test sits in its own block so the name value can be reused. Because value has
      // the concrete type, MapToAsl(value) binds to the specific overload instead of calling this
      // one again.
      if (crit == null)
        return null;
      {
        if (crit is BRATAFEN.BL.Common.Classes.BooleanFilterCriterion<ArticleField> value)
          return MapToAsl(value);
      }
      {
        if (crit is BRATAFEN.BL.Common.Classes.NumberFilterCriterion<ArticleField> value)
          return MapToAsl(value);
      }
      {
        if (crit is BRATAFEN.BL.Common.Classes.StringFilterCriterion<ArticleField> value)
          return MapToAsl(value);
      }
      // A criterion that is none of the three kinds maps to null.
      return null;
    }

    public static List<FilterCriterion<ASLArticleField>> MapToAsl(this IEnumerable<BRATAFEN.BL.Common.Classes.FilterCriterion<ArticleField>> list)
    {
      if (list == null) return null;
      // The method group resolves to the base-type overload, so each element is dispatched by its
      // runtime kind.
      return list.MapList(MapToAsl);
    }
  }
}
