// Stand-in for the ASL service SDK: the factory division kinds and the service's time span helper.
namespace ASL.Abstract.Entities
{
    /// <summary>The level of the factory tree a statistics query groups by.</summary>
    public enum FactoryDivision
    {
        Prodplace,
        OperatorStation,
        Department,
        Site
    }

    /// <summary>Builds the time spans that service DTOs and clients carry.</summary>
    public static class TimeSpan
    {
        public static System.TimeSpan FromSeconds(double seconds) => System.TimeSpan.FromSeconds(seconds);

        public static System.TimeSpan FromHours(int hours) => System.TimeSpan.FromHours(hours);
    }
}
