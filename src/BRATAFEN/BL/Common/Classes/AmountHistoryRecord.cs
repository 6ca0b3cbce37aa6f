using NodaTime;

namespace BRATAFEN.BL.Common.Classes
{
    /// <summary>
    /// The amounts of a production place in one period, the bounds in the place's time zone.
    /// </summary>
    public class AmountHistoryRecord
    {
        public int ProdPlaceId { get; set; }
        public ZonedDateTime? StartOfPeriod { get; set; }
        public ZonedDateTime? EndOfPeriod { get; set; }
        public double TotalProducedAmount { get; set; }
        public double ApprovedAmount { get; set; }
        public double TotalProducedAmountGoal { get; set; }
        public double ApprovedAmountGoal { get; set; }
        public string Units { get; set; }
    }
}
