namespace BRATAFEN.BL.Common.Classes
{
    /// <summary>
    /// Scrap of one type for one article on an operator station.
    /// </summary>
    public class ScrapByArticle
    {
        /// <summary>The operator station id.</summary>
        public int MachineId { get; set; }
        public string OperatorStationName { get; set; }
        public string ProductNo { get; set; }
        public int ScrapTypeId { get; set; }
        public string ScrapTypeName { get; set; }
        public string ScrapTypePath { get; set; }
        public string Color { get; set; }
        public double ScrappedAmount { get; set; }
        public int ScrapOccasionCount { get; set; }
        public double ScrapLoss { get; set; }
    }
}
