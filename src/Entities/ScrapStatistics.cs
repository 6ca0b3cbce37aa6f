/*
 * Carries an operator station id and an optional scrap type id, with scrapped amount, occasion
 * count, optional total cost, unit, name and color.
 */
using ASL.Services;
using ASL.Services.Services.OverallStatistics;
using Translation;


namespace ASLClient.Entities
{
    public class ScrapStatistics
    {
	    public int OperatorStation_Id { get; set; }
	    /// <summary>
	    /// Null when the figures belong to no particular scrap type.
	    /// </summary>
	    public int? ScrapType_Id { get; set; }
	    public string Name { get; set; }
	    public double ScrappedAmount { get; set; }
	    public int ScrapOccasionCount { get; set; }
	    public double? CostTotal { get; set; }
	    public string Unit { get; set; }
	    public string Color { get; set; }
    }
}
