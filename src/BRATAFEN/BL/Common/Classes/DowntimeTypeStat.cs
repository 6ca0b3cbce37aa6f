using System;
using ASL.Client.DtoType;

namespace BRATAFEN.BL.Common.Classes
{
    /// <summary>
    /// Downtime of one downtime type on a machine: total time and counts of occasions.
    /// </summary>
    public class DowntimeTypeStat
    {
        public int machineId { get; set; }
        public int DTTypeId { get; set; }
        public string DTTypeName { get; set; }
        public string DTTypeNameLocalized { get; set; }
        public int DTTypeGroupId { get; set; }
        public string DTTypeGroupName { get; set; }
        public string DTTypeGroupNameLocalized { get; set; }
        public string Color { get; set; }
        public LossType LossType { get; set; }
        public string LossTypeLocalized { get; set; }
        public bool? Direct { get; set; }
        public bool IsEquipment { get; set; }
        public int? CategoryId { get; set; }
        public string CategoryName { get; set; }
        public string CategoryColor { get; set; }
        public TimeSpan DowntimeTime { get; set; }
        public decimal DTOCount { get; set; }
        public decimal DtoWithNonemptyDurationCount { get; set; }
        public decimal? DtoWithinProductionTimeCount { get; set; }

        /// <summary>The id of the machine the figures belong to.</summary>
        public int Get_Id()
        {
            return machineId;
        }
    }
}
