namespace BRATAFEN.BL.Common.Classes
{
    /// <summary>
    /// Produced, approved and scrapped amounts of a machine with their goals.
    /// </summary>
    public class Amount
    {
        public int Machine_Id { get; set; }
        public decimal TotalProducedAmount { get; set; }
        public decimal ApprovedAmount { get; set; }
        public decimal ScrappedAmount { get; set; }
        public decimal AmountGoal { get; set; }
        public decimal ApprovedAmountGoal { get; set; }
        public string Units { get; set; }
        /// <summary>The units used when amounts of different units are added up.</summary>
        public string SystemUnits { get; set; }
    }
}
