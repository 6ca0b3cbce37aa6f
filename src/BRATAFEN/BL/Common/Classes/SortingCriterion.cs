using ASL.Services.Articles.Filter;

namespace BRATAFEN.BL.Common.Classes
{
    /// <summary>
    /// The field of type T to sort an article query on, its order and the culture for text.
    /// </summary>
    public class SortingCriterion<T>
    {
        public T By { get; set; }
        public string Culture { get; set; }
        public SortingOrder Order { get; set; }
    }
}
