// Stand-in for the ASL service SDK: time overhead of the orders on production places.
namespace ASL.Services.Services.TimeOverhead
{
    /// <summary>Time overhead of a place in a period, in seconds.</summary>
    public class TimeOverheadDTO
    {
        public int ProdPlace_Id { get; set; }
        public long? PeriodKeyId { get; set; }
        public double? TimeOverhead { get; set; }
    }
}
