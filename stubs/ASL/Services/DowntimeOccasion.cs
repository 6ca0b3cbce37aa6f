// Stand-in for the ASL service SDK: downtime occasion DTOs, the detailed-downtime filter and their clients.
using System;
using System.Collections.Generic;
using ASL.Abstract.Entities;
using ASL.Client.ParameterBuilders;
using ASL.Services.Services.DowntimeOccasion;

namespace ASL.Services.Services.DowntimeOccasion
{
    /// <summary>One downtime with all its details; times are local times of TimeZone, DowntimeTime in seconds.</summary>
    public class DowntimeOccasionDetailedDTO
    {
        public long DTOccasion_Id { get; set; }
        public int ProdPlace_Id { get; set; }
        public string ProdPlaceDescription { get; set; }
        public long? DTType_Id { get; set; }
        public string DTTypeName { get; set; }
        public string DTTypeNameLocalized { get; set; }
        public string Color { get; set; }
        public DateTime? BeginTime { get; set; }
        public DateTime? EndTime { get; set; }
        public DateTime? Updated { get; set; }
        public string TimeZone { get; set; }
        public double? DowntimeTime { get; set; }
        public string Notes { get; set; }
        public string Improvements { get; set; }
        public string Description { get; set; }
        public int? Flag { get; set; }
        public bool? Manual { get; set; }
        public bool? Exported { get; set; }
        public int? PauseCease { get; set; }
        public int? Source { get; set; }
        public string CS1 { get; set; }
        public string CS2 { get; set; }
        public string CS3 { get; set; }
        public string CS4 { get; set; }
        public string CS5 { get; set; }
        public string CS6 { get; set; }
        public int? CodedBy { get; set; }
        public string CodedByName { get; set; }
        public int? TeamID { get; set; }
        public string TeamName { get; set; }
        public string OrderNumber { get; set; }
        public string ProductNumber { get; set; }
        public DateTime? MaintSysExportDate { get; set; }
        /// <summary>"1" when the downtime is to be exported to the maintenance system.</summary>
        public string MaintSysToBeExported { get; set; }
        public string MaintSysExportStatus { get; set; }
    }

    /// <summary>A downtime with its type and group; times are local times of TimeZone, DowntimeTime in seconds.</summary>
    public class DowntimeOccasionDTO
    {
        public int ProdPlace_Id { get; set; }
        public DateTime? BeginTime { get; set; }
        public DateTime? EndTime { get; set; }
        public string TimeZone { get; set; }
        public double DowntimeTime { get; set; }
        public string LossTypeLocalized { get; set; }
        public string DTTypeName { get; set; }
        public string DTTypeNameLocalized { get; set; }
        public string DTTypeGroupName { get; set; }
        public string DTTypeGroupNameLocalized { get; set; }
        public string Color { get; set; }
        public string Notes { get; set; }
    }

    /// <summary>A downtime with its order attribute (CS) fields; times are local times of TimeZone, DowntimeTime in seconds.</summary>
    public class DowntimeOccassionWithCSFieldsDTO
    {
        public int ProdPlace_Id { get; set; }
        public DateTime? BeginTime { get; set; }
        public DateTime? EndTime { get; set; }
        public string TimeZone { get; set; }
        public double? DowntimeTime { get; set; }
        public string LossTypeLocalized { get; set; }
        public string DTTypeName { get; set; }
        public string DTTypeNameLocalized { get; set; }
        public string DTTypeGroupName { get; set; }
        public string DTTypeGroupNameLocalized { get; set; }
        public string Color { get; set; }
        public string Notes { get; set; }
        public string CS1 { get; set; }
        public string CS2 { get; set; }
        public string CS3 { get; set; }
        public string CS4 { get; set; }
        public string CS5 { get; set; }
        public string CS6 { get; set; }
        public int? Flag { get; set; }
        public bool Manual { get; set; }
    }

    /// <summary>Downtime and production times of a place, in seconds.</summary>
    public class DowntimeOccasionTimeDTO
    {
        public int ProdPlace_Id { get; set; }
        public double DTOTime { get; set; }
        public double TotalTime { get; set; }
        public double NotPlannedProdTimeDTOTime { get; set; }
        public double PlannedProductionTime { get; set; }
    }

    /// <summary>One downtime of a statistics query with its place, station, department and site.</summary>
    public class DowntimeStatisticsDTO
    {
        public int DTOccasion_Id { get; set; }
        public int ProdPlace_Id { get; set; }
        public string ProdPlaceDes { get; set; }
        public int OperatorStation_Id { get; set; }
        public int Department_Id { get; set; }
        public int Site_Id { get; set; }
        public int FactoryDivisionId { get; set; }
        public FactoryDivision DivisionType { get; set; }
        public int? DTType_Id { get; set; }
        public string DTTypeName { get; set; }
        public string DTTypeNameLocalized { get; set; }
        public int? DTTypeGroup_Id { get; set; }
        public int? LossType { get; set; }
        public string Color { get; set; }
        public DateTime? BeginTime { get; set; }
        public DateTime? EndTime { get; set; }
        public DateTime? Updated { get; set; }
        /// <summary>Seconds.</summary>
        public int? DowntimeTotal { get; set; }
        /// <summary>Seconds within the queried period.</summary>
        public int? DowntimeWithinSpecifiedPeriod { get; set; }
        public string Notes { get; set; }
        public string Improvements { get; set; }
        public string Description { get; set; }
        public int? Flag { get; set; }
        public int? Manual { get; set; }
        public int Exported { get; set; }
        public bool PauseCease { get; set; }
        public int? CodedBy { get; set; }
        public string CodedByName { get; set; }
        public long? Team_Id { get; set; }
        public string TeamName { get; set; }
        public int? Order_Id { get; set; }
        public string OrderNumber { get; set; }
        public string ProductNumber { get; set; }
        public string CS1 { get; set; }
        public string CS2 { get; set; }
        public string CS3 { get; set; }
        public string CS4 { get; set; }
        public string CS5 { get; set; }
        public string CS6 { get; set; }
    }
}

namespace ASL.Client.ParameterBuilders
{
    /// <summary>What a detailed downtime query selects: station, types, duration bounds, CS values, one id.</summary>
    public class DTODetailedFilterBuilder
    {
        public int RecordCount { get; set; }
        public int? OSId { get; set; }
        public int PPId { get; set; }
        public int? DTTypeId { get; set; }
        public int? ExcludeDTTypeId { get; set; }
        public List<int> IncludeDTTypeIds { get; set; }
        public List<int> ExcludeDTTypeIds { get; set; }
        public bool ShowShort { get; set; }
        /// <summary>Seconds.</summary>
        public int? LongerThan { get; set; }
        /// <summary>Seconds.</summary>
        public int? ShorterThan { get; set; }
        /// <summary>Id of one downtime occasion.</summary>
        public int? dtid { get; set; }
        /// <summary>1 = coded downtimes, 0 = uncoded ones.</summary>
        public int dtoType { get; set; }
        public string CS1 { get; set; }
        public string CS2 { get; set; }
        public string CS3 { get; set; }
        public string CS4 { get; set; }
        public string CS5 { get; set; }
        public string CS6 { get; set; }

        /// <summary>The query arguments, named after the record fields they select on where there is one.</summary>
        public IEnumerable<KeyValuePair<string, object>> Arguments()
        {
            yield return new KeyValuePair<string, object>("DTOccasion_Id", dtid);
            yield return new KeyValuePair<string, object>("OperatorStation_Id", OSId);
            yield return new KeyValuePair<string, object>("DTType_Id", DTTypeId);
            // An empty include list is not sent, so it does not narrow the selection.
            yield return new KeyValuePair<string, object>("DTType_Id", IncludeDTTypeIds?.Count > 0 ? IncludeDTTypeIds : null);
            yield return new KeyValuePair<string, object>("ExcludeDTType_Id", ExcludeDTTypeId);
            yield return new KeyValuePair<string, object>("ExcludeDTType_Id", ExcludeDTTypeIds);
            // One downtime by id is selected by the id alone, coded or not.
            yield return new KeyValuePair<string, object>("DtoType", dtid == null ? (object)dtoType : null);
            yield return new KeyValuePair<string, object>("ShowShort", ShowShort);
            yield return new KeyValuePair<string, object>("LongerThan", LongerThan);
            yield return new KeyValuePair<string, object>("ShorterThan", ShorterThan);
            yield return new KeyValuePair<string, object>("CS1", CS1);
            yield return new KeyValuePair<string, object>("CS2", CS2);
            yield return new KeyValuePair<string, object>("CS3", CS3);
            yield return new KeyValuePair<string, object>("CS4", CS4);
            yield return new KeyValuePair<string, object>("CS5", CS5);
            yield return new KeyValuePair<string, object>("CS6", CS6);
            yield return new KeyValuePair<string, object>("RecordCount", RecordCount);
        }
    }
}

namespace ASL.Client
{
    public class DowntimeOccasionDetailedClient : ASLClientBase<List<DowntimeOccasionDetailedDTO>>
    {
        /// <summary>Place ids "0" stand for every place (e.g. when the filter selects one downtime by id).</summary>
        public DowntimeOccasionDetailedClient(string baseUrl, string prodPlaceIds, string period, int maxAge, DTODetailedFilterBuilder filter)
            : base(baseUrl, maxAge)
        {
            if (prodPlaceIds != "0") Arg("ProdPlace_Id", prodPlaceIds);
            Arg("Period", period);
            if (filter != null)
                foreach (var argument in filter.Arguments()) Arg(argument.Key, argument.Value);
        }

        public DowntimeOccasionDetailedClient(string baseUrl, DataFilter filter, int maxAge, bool withTitle, FactoryDivision divisionType, int recordCount)
            : base(baseUrl, maxAge)
        {
            Arg(filter);
            Arg("WithTitle", withTitle);
            Arg("FactoryDivision", divisionType);
            Arg("RecordCount", recordCount);
        }
    }

    /// <summary>The last downtimes (at most recordCount per place) of places within a period, with their CS fields.</summary>
    public class LastDTOsWithCSFieldsClient : ASLClientBase<List<DowntimeOccassionWithCSFieldsDTO>>
    {
        public LastDTOsWithCSFieldsClient(string baseUrl, string prodPlaceIds, string period, int recordCount, int maxAge)
            : base(baseUrl, maxAge)
        {
            Arg("ProdPlace_Id", prodPlaceIds);
            Arg("Period", period);
            Arg("RecordCount", recordCount);
        }
    }
}
