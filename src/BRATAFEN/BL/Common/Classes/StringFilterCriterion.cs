using ASL.Services.Services.Articles;

namespace BRATAFEN.BL.Common.Classes
{
    /// <summary>
    /// Filters on a text field, compared by Condition with Value in the given culture.
    /// </summary>
    public class StringFilterCriterion<T> : FilterCriterion<T>
    {
        public T By { get; set; }
        public StringFilterMethod Condition { get; set; }
        public string Value { get; set; }
        public string Culture { get; set; }
    }
}
