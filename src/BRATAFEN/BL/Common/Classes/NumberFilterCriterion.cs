using ASL.Services.Services.Articles;

namespace BRATAFEN.BL.Common.Classes
{
    /// <summary>
    /// A condition on a number field, e.g. Id equals 7.
    /// </summary>
    public class NumberFilterCriterion<T> : FilterCriterion<T>
    {
        public T By { get; set; }
        public NumberFilterMethod Condition { get; set; }
        public int Value { get; set; }
    }
}
