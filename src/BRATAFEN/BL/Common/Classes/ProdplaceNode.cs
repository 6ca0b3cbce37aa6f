namespace BRATAFEN.BL.Common.Classes
{
    /// <summary>
    /// A production place in the factory tree; the leaf level below an operator station.
    /// </summary>
    public class ProdplaceNode
    {
        public int Id { get; set; }
        public string Type { get; set; }
        public string Name { get; set; }
        public int? SortOrderNo { get; set; }
        public string TimeZone { get; set; }
        public string TimeZoneId { get; set; }
        public int UtcOffsetSeconds { get; set; }
    }
}
