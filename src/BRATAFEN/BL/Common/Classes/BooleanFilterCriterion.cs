using ASL.Client;

namespace BRATAFEN.BL.Common.Classes
{
    /// <summary>
    /// A condition on a yes/no field, e.g. Overridden is true.
    /// </summary>
    public class BooleanFilterCriterion<T> : FilterCriterion<T>
    {
        public T By { get; set; }
        public BooleanFilterMethod Condition { get; set; }
    }
}
