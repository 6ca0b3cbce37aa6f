using System;
using NodaTime;

namespace BRATAFEN.BL.Common.Classes
{
    /// <summary>
    /// Current state of a production place: machine and calendar status, the open downtime and
    /// the andon signal.
    /// </summary>
    public class ProdPlaceStatus
    {
        public int ProdPlace_Id { get; set; }
        public string ImpMachine_Id { get; set; }
        public string MaintSysExternal_Id { get; set; }
        public int Status { get; set; }
        public int CalendarStatus { get; set; }
        public int CodedStatus { get; set; }
        public int MachineStatus { get; set; }
        public string DTTypeName { get; set; }
        public string DTTypeNameLocalized { get; set; }
        public string Color { get; set; }
        public long Duration { get; set; }
        public long ActualDuration { get; set; }
        public int? DTOccasion_Id { get; set; }
        public int? DTType_Id { get; set; }
        public int? DTTypeGroup_Id { get; set; }
        /// <summary>Start of the open downtime; null when there is none.</summary>
        public ZonedDateTime? DTOBeginTime { get; set; }
        public int? LossType { get; set; }
        public int? Andon_Id { get; set; }
        public bool AndonStatus { get; set; }
        public string AndonText { get; set; }
        public DateTime? AndonBeginTimeUtc { get; set; }
        /// <summary>Time zone id of the production place.</summary>
        public string Zone { get; set; }
    }
}
