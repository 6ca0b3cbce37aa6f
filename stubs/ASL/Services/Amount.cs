// Stand-in for the ASL service SDK: produced, approved and scrapped amounts of production places.
namespace ASL.Services.Services.Amount
{
    /// <summary>Amounts of a place in a period; PeriodKeyId is the order the amounts belong to.</summary>
    public class AmountDTO
    {
        public int ProdPlace_Id { get; set; }
        public long? PeriodKeyId { get; set; }
        public double TotalProducedAmount { get; set; }
        public double ApprovedAmount { get; set; }
        public double ScrappedAmount { get; set; }
        public string Units { get; set; }
    }

    /// <summary>Amounts of a place in a period with their goals.</summary>
    public class AmountWithGoalDTO
    {
        public int ProdPlace_Id { get; set; }
        public decimal TotalProducedAmount { get; set; }
        public decimal ApprovedAmount { get; set; }
        public decimal ScrappedAmount { get; set; }
        public decimal AmountGoal { get; set; }
        public decimal ApprovedAmountGoal { get; set; }
        public string Units { get; set; }
    }
}
