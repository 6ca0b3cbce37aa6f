/*
 * Holds the data gathered for one production place: order information, status, speed figures, OEE,
 * downtime and change-over details.
 */
using System.Collections.Generic;
using BRATAFEN.BL.Common.Classes;

namespace ASLClient
{
    public class FOProdPlaceData
    {
        public OrderDetailed SingleOrderInfo { get; set; }
        /// <summary>
        /// Get-only and created empty, so it is never null and callers add to it rather than
        /// replace it.
        /// </summary>
        public List<OrderDetailed> MultipleOrdersInfo { get; } = new List<OrderDetailed>();
        public bool SupportsMultipleOrders { get; set; }
        public ProdPlaceStatus ProdPlaceStatus { get; set; }
        public Speed Speed { get; set; }
        public SpeedGoal SpeedGoal { get; set; }
        public PaceWithGoal PaceLast5MinWithGoal { get; set; }
        public Oee Oee { get; set; }
        public DtoWithCS Dto { get; set; }
        public ChangeOverTime ChangeOverTimeInfo { get; set; }
    }
}
