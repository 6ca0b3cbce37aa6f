using System.Collections.Generic;

namespace BRATAFEN.BL.Common.Classes
{
    /// <summary>
    /// Figures of a production place for a period or for its active orders.
    /// </summary>
    public class PSIData
    {
        public Oee OEE { get; set; }
        public Amount Amounts { get; set; }
        public PeriodDates Period { get; set; }
        public Shift Team { get; set; }
        public List<Dto> DTOs { get; set; }
        public List<AmountHistoryRecord> AmountHistory { get; set; }
        public Speed SpeedData { get; set; }
        public List<OrderDetailed> ActiveOrders { get; set; }
    }
}
