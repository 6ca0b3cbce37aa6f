using System;

namespace BRATAFEN.BL.Common.Classes
{
    /// <summary>
    /// Real production time of a machine and the parts of it outside orders and outside the
    /// schedule.
    /// </summary>
    public class RealProductionTime
    {
        public int machine_Id { get; set; }
        public TimeSpan RealProdTime { get; set; }
        public TimeSpan ProductionTimeOutsideOrders { get; set; }
        public TimeSpan ProductionTimeOutsideSchedule { get; set; }
    }
}
