// Stand-in for the ASL service SDK: changeover times of production places and factory divisions.
namespace ASL.Services.Services.ChangeOver
{
    /// <summary>Changeover of a place; times in seconds, PeriodKeyId is the order.</summary>
    public class ChangeOverTimeDTO
    {
        public int ProdPlace_Id { get; set; }
        public long? PeriodKeyId { get; set; }
        public long ChangeOverTime { get; set; }
        public float? AverageChangeOverTime { get; set; }
        public int Count { get; set; }
    }

    /// <summary>Changeover of one division (place, station, department or site); times in seconds.</summary>
    public class FactoryDivisionChangeOverTime
    {
        public int FactoryDivisionId { get; set; }
        public long ChangeOverTime { get; set; }
        public float? AverageChangeOverTime { get; set; }
        public int Count { get; set; }
    }
}
