using NodaTime;

namespace BRATAFEN.BL.Common.Classes
{
    /// <summary>
    /// The short form of an order on a production place.
    /// </summary>
    public class OrderSimple
    {
        public long Order_Id { get; set; }
        public string OrderNumber { get; set; }
        public string ArticleNumber { get; set; }
        public string Description { get; set; }
        public string ProductDescription { get; set; }
        public string Notes { get; set; }
        public int ProdPlace_Id { get; set; }
        public string ProdPlaceDes { get; set; }
        public int OperatorStation_Id { get; set; }
        public int Department_Id { get; set; }
        public int Site_Id { get; set; }
        public decimal? EstimatedAmount { get; set; }
        public double? OpUnitTime { get; set; }
        public int? RiggTime { get; set; }
        public double? OEEGoal { get; set; }
        public double? AvailabilityGoal { get; set; }
        /// <summary>Zoned in the order's time zone; null when the order has no start time.</summary>
        public ZonedDateTime? StartTime { get; set; }
    }
}
