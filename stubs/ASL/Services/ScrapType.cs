// Stand-in for the ASL service SDK: scrap figures per scrap type and per article.
namespace ASL.Services.Services.ScrapType
{
    /// <summary>Scrap of one type on an operator station.</summary>
    public class ScrapStatisticsDTO
    {
        public int OperatorStation_Id { get; set; }
        public int? ScrapType_Id { get; set; }
        public string Name { get; set; }
        public double ScrappedAmount { get; set; }
        public int ScrapOccasionCount { get; set; }
        public double? CostTotal { get; set; }
        public string Unit { get; set; }
        public string Color { get; set; }
    }

    /// <summary>Scrap of one type for one article on an operator station.</summary>
    public class ScrapByArticle
    {
        public int OperatorStation_Id { get; set; }
        public string OperatorStationName { get; set; }
        public string Article { get; set; }
        public int? ScrapTypeId { get; set; }
        public string ScrapTypeName { get; set; }
        public string Path { get; set; }
        public string Color { get; set; }
        public double ScrappedAmount { get; set; }
        public int ScrapOccasionCount { get; set; }
        public double ScrapLoss { get; set; }
    }
}
