namespace BRATAFEN.BL.Common.Classes
{
    /// <summary>
    /// Which page of a result to return and how many items a page holds.
    /// </summary>
    public class PagerCriterion
    {
        public int PageNumber { get; set; }
        public int ItemsPerPage { get; set; }
    }
}
