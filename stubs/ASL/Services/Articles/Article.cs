// Stand-in for the ASL service SDK: the detailed article and its document.
using System;
using System.Collections.Generic;

namespace ASL.Services.Articles.Services.Article
{
    /// <summary>An article with its settings and the settings its operator stations override.</summary>
    public class ArticleDetailedDTO
    {
        public int Id { get; set; }
        public string Number { get; set; }
        public string Description { get; set; }
        public string Notes { get; set; }
        public bool notActive { get; set; }
        public DateTime? Updated { get; set; }
        public int Sort { get; set; }
        public TimeSpan? GoalCycleTime { get; set; }
        public TimeSpan? ChangeoverTime { get; set; }
        public int NumberOfPersons { get; set; }
        public double AmountPerPulseStart { get; set; }
        public double AmountPerPulseEnd { get; set; }
        public double ScrappedAmountPerPulse { get; set; }
        public string ScrappedAmountUnitName { get; set; }
        public double MaterialCostPerUnit { get; set; }
        public string[] CS { get; set; }
        public int DistributionFactor { get; set; }
        public ArticleDocument Document { get; set; }
        public List<ArticleOperatorStationAttributesDTO> OSesAttributes { get; set; }
    }

    /// <summary>A document of an article, for all stations or for one (OperatorStation_Id).</summary>
    public class ArticleDocument
    {
        public int Id { get; set; }
        public int Article_Id { get; set; }
        public int? OperatorStation_Id { get; set; }
        public string Name { get; set; }
        public FileType Type { get; set; }
        public string Uri { get; set; }
    }
}
