// Stand-in for the ASL service SDK: downtime type figures and the client of the downtime types with
// the most downtime per factory division.
using System.Collections.Generic;
using ASL.Abstract.Entities;
using ASL.Services.Services.DowntimeType;

namespace ASL.Client.DtoType
{
    /// <summary>Loss kind of a downtime type; callers cast the service's loss type number to it.</summary>
    public enum LossType
    {
    }

    /// <summary>Figures of one downtime type; DowntimeTime in seconds.</summary>
    public class DtTypeDto
    {
        public int? DTTypeId { get; set; }
        public string DTTypeName { get; set; }
        public string DTTypeNameLocalized { get; set; }
        public int? DTTypeGroupId { get; set; }
        public string DTTypeGroupName { get; set; }
        public string DTTypeGroupNameLocalized { get; set; }
        public int? LossType { get; set; }
        public string LossTypeLocalized { get; set; }
        public string Color { get; set; }
        public bool? Direct { get; set; }
        public bool? IsEquipmentType { get; set; }
        public double DowntimeTime { get; set; }
        public decimal DTOCount { get; set; }
        public int DtoWithinProductionTimeCount { get; set; }
        public decimal DtoWithNonemptyDurationCount { get; set; }
    }

    public class FactoryDivisionDtTypesWithMostDtTimesClient : ASLClientBase<List<FactoryDivisionDowntimeType>>
    {
        public FactoryDivisionDtTypesWithMostDtTimesClient(string baseUrl, DataFilter filter,
            DTTypesWithMostDTTimesClient.DowntimeOccasionFilter occasionFilter, FactoryDivision division, int? count, int maxAge)
            : base(baseUrl, maxAge)
        {
            Arg(filter);
            Arg("OccasionFilter", occasionFilter);
            Arg("FactoryDivision", division);
            Arg("Count", count);
        }
    }
}
