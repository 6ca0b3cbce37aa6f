using NodaTime;

namespace BRATAFEN.BL.Common.Classes
{
    /// <summary>
    /// A value of an order attribute field, with the time it was set in the station's time zone.
    /// </summary>
    public class CSValue
    {
        public long? Order_Id { get; set; }
        public ZonedDateTime Updated { get; set; }
        public string Value { get; set; }
    }
}
