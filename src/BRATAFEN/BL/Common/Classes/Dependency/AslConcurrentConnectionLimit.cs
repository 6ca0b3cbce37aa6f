namespace BRATAFEN.BL.Common.Classes.Dependency
{
    /// <summary>
    /// How many concurrent connections each kind of service client may open; unset means the
    /// default of that kind.
    /// </summary>
    public class AslConcurrentConnectionLimit
    {
        public int? ForOEE { get; set; }
        public int? ForOT { get; set; }
        public int? ForRS { get; set; }
    }
}
