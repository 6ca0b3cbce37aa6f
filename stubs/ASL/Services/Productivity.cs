// Stand-in for the ASL service SDK: productivity of the orders running on production places.
namespace ASL.Services.Services.Productivity
{
    /// <summary>Productivity of one order on a place, per second.</summary>
    public class ProductivityDTO
    {
        public int ProdPlace_Id { get; set; }
        public long? OrderId { get; set; }
        public double? Productivity { get; set; }
        public double? TotalProductivity { get; set; }
    }
}
