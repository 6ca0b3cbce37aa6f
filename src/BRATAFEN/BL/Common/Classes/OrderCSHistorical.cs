namespace BRATAFEN.BL.Common.Classes
{
    /// <summary>
    /// The order attribute values of an operator station's current order.
    /// </summary>
    public class OrderCSHistorical
    {
        public long? CurrentOrder_Id { get; set; }
        public int OperatorStation_Id { get; set; }
        public string TimeZoneId { get; set; }
        public int? UtcOffsetSeconds { get; set; }
        public CSValue[] Values { get; set; }
    }
}
