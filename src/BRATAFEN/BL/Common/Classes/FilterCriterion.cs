namespace BRATAFEN.BL.Common.Classes
{
    /// <summary>
    /// A condition of an article query on a field of type T; BooleanFilterCriterion,
    /// NumberFilterCriterion and StringFilterCriterion are its kinds.
    /// </summary>
    public abstract class FilterCriterion<T>
    {
    }
}
