// Stand-in for the ASL service SDK: the current status of a production place.
using System;

namespace ASL.Services.Services.ProdPlaceStatus
{
    /// <summary>Machine, calendar and downtime status of a place; durations in seconds.</summary>
    public class ProdPlaceStatusDTO
    {
        public int ProdPlace_Id { get; set; }
        public string ImpMachine_Id { get; set; }
        public string MaintSysExternal_Id { get; set; }
        public int? Status { get; set; }
        public int? MachineStatus { get; set; }
        public int? CalendarStatus { get; set; }
        public int? CodedStatus { get; set; }
        public string Color { get; set; }
        public long? Duration { get; set; }
        public long? ActualDuration { get; set; }
        public int? DTOccasion_Id { get; set; }
        public DateTime? DTOBeginTime { get; set; }
        public int? DTType_Id { get; set; }
        public string DTTypeName { get; set; }
        public string DTTypeNameLocalized { get; set; }
        public int? DTTypeGroup_Id { get; set; }
        public int? LossType { get; set; }
        public int? Andon_Id { get; set; }
        public bool? AndonStatus { get; set; }
        public string AndonText { get; set; }
        public DateTime? AndonBeginTimeUtc { get; set; }
        public string TimeZone { get; set; }
        public string TimeZoneId { get; set; }
    }
}
