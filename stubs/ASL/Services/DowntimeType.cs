// Stand-in for the ASL service SDK: downtime type DTOs and the clients of downtime type statistics.
using System;
using System.Collections.Generic;
using ASL.Client.Amount;
using ASL.Services.Services.DowntimeType;

namespace ASL.Services.Services.DowntimeType
{
    /// <summary>Downtime figures of one type on one place; DowntimeTime in seconds.</summary>
    public class DowntimeTypeDTO
    {
        public int ProdPlace_Id { get; set; }
        public int? DTTypeId { get; set; }
        public string DTTypeName { get; set; }
        public string DTTypeNameLocalized { get; set; }
        public int? DTTypeGroupId { get; set; }
        public string DTTypeGroupName { get; set; }
        public string DTTypeGroupNameLocalized { get; set; }
        public string Color { get; set; }
        public int? LossType { get; set; }
        public string LossTypeLocalized { get; set; }
        public bool? Direct { get; set; }
        public bool? IsEquipmentType { get; set; }
        public int? CategoryId { get; set; }
        public string CategoryName { get; set; }
        public string CategoryColor { get; set; }
        public double DowntimeTime { get; set; }
        public decimal DTOCount { get; set; }
        public decimal DtoWithNonemptyDurationCount { get; set; }
        public decimal? DtoWithinProductionTimeCount { get; set; }
    }

    /// <summary>Downtime figures of one type in one division (place, station, department or site); DowntimeTime in seconds.</summary>
    public class FactoryDivisionDowntimeType
    {
        public int FactoryDivisionId { get; set; }
        public int? DTTypeId { get; set; }
        public string DTTypeName { get; set; }
        public string DTTypeNameLocalized { get; set; }
        public int? DTTypeGroupId { get; set; }
        public string DTTypeGroupName { get; set; }
        public string DTTypeGroupNameLocalized { get; set; }
        public string Color { get; set; }
        public int? LossType { get; set; }
        public string LossTypeLocalized { get; set; }
        public bool? Direct { get; set; }
        public bool? IsEquipmentType { get; set; }
        public int? CategoryId { get; set; }
        public string CategoryName { get; set; }
        public string CategoryColor { get; set; }
        public double DowntimeTime { get; set; }
        public decimal DTOCount { get; set; }
        public decimal DtoWithNonemptyDurationCount { get; set; }
        public decimal? DtoWithinProductionTimeCount { get; set; }
    }

    /// <summary>A downtime type with its place in the type tree; Updated is a local time of TimeZoneId.</summary>
    public class DowntimeTypeWithPathDTO
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string ShortName { get; set; }
        public string Description { get; set; }
        public string Tooltip { get; set; }
        public string Color { get; set; }
        public int? DtTypeGroupId { get; set; }
        public int? DTTypeLevel { get; set; }
        public int? Parent { get; set; }
        public string Path { get; set; }
        public bool? Direct { get; set; }
        public bool? EquipmentDt { get; set; }
        public bool? MustHaveNote { get; set; }
        public bool? TerminalPoint { get; set; }
        public string ErpCode { get; set; }
        public string Extra { get; set; }
        public int? Flag { get; set; }
        public int? FltIndex { get; set; }
        public string Notes { get; set; }
        public DateTime? Updated { get; set; }
        public string TimeZoneId { get; set; }
        public int? UserId { get; set; }
    }

    /// <summary>The most frequent downtime types of one place.</summary>
    public class ProdPlaceDowntimeTypesDTO
    {
        public int ProdPlace_Id { get; set; }
        public List<DowntimeTypeWithPathDTO> DowntimeTypes { get; set; }
    }

    /// <summary>A downtime type with its group and colours.</summary>
    public class DTTypeCommonInfoDTO
    {
        public int? DTType_Id { get; set; }
        public string DTTypeName { get; set; }
        public string DTTypeNameLocalized { get; set; }
        public string DTTypeColor { get; set; }
        public int? DTTypeGroup_Id { get; set; }
        public string DTTypeGroupName { get; set; }
        public string DTTypeGroupNameLocalized { get; set; }
        public string DTTypeGroupColor { get; set; }
        public string LossTypeLocalized { get; set; }
    }
}

namespace ASL.Client
{
    /// <summary>Downtime types; "0" as type ids stands for every type.</summary>
    public class DTTypeClient : ASLClientBase<List<DTTypeCommonInfoDTO>>
    {
        public DTTypeClient(string changeOver, string dtTypeIds, string baseUrl) : base(baseUrl)
        {
            Arg("ChangeOver", changeOver);
            if (dtTypeIds != "0") Arg("DTType_Id", dtTypeIds);
        }
    }

    /// <summary>The downtime types with the longest downtimes.</summary>
    public class DTTypesWithMostDTTimesClient : ASLClientBase<List<DowntimeTypeDTO>>
    {
        /// <summary>Which downtimes the figures count.</summary>
        public class DowntimeOccasionFilter
        {
            public DowntimeOccasionFilter(bool includeUncoded, bool withNotesOnly)
            {
                IncludeUncoded = includeUncoded;
                WithNotesOnly = withNotesOnly;
            }

            public bool IncludeUncoded { get; }
            public bool WithNotesOnly { get; }

            public override string ToString() =>
                "IncludeUncoded:" + (IncludeUncoded ? "true" : "false") + ";WithNotesOnly:" + (WithNotesOnly ? "true" : "false");
        }

        public DTTypesWithMostDTTimesClient(AslService service, DataFilter filter, DowntimeOccasionFilter occasionFilter)
            : base(service.BaseUrl, service.MaxAge)
        {
            Arg(filter);
            Arg("OccasionFilter", occasionFilter);
        }

        public DTTypesWithMostDTTimesClient(string baseUrl, DataFilter filter, int maxAge, bool includeUncoded, bool withNotesOnly)
            : base(baseUrl, maxAge)
        {
            Arg(filter);
            Arg("OccasionFilter", new DowntimeOccasionFilter(includeUncoded, withNotesOnly));
        }

        /// <summary>At most recordCount types of the given loss types.</summary>
        public DTTypesWithMostDTTimesClient(string baseUrl, string prodPlaceIds, string period, string lossTypes, int recordCount, int maxAge)
            : base(baseUrl, maxAge)
        {
            Arg("ProdPlace_Id", prodPlaceIds);
            Arg("Period", period);
            Arg("LossType", lossTypes);
            Arg("RecordCount", recordCount);
        }
    }

    /// <summary>The downtime types used most often on places in the hours before now.</summary>
    public class DTTypesWithMostFrequencyFilteredClient : ASLClientBase<List<ProdPlaceDowntimeTypesDTO>>
    {
        public DTTypesWithMostFrequencyFilteredClient(string baseUrl, int hours, int recordCount, List<DtTypeAccessLevel> accessLevels,
            int maxAge, string prodPlaceIds, int? userId, string locale, DateTime now)
            : base(baseUrl, maxAge)
        {
            Arg("ProdPlace_Id", prodPlaceIds);
            Arg("Period", ASLPeriodFactory.Range(now.AddHours(-hours), now));
            Arg("RecordCount", recordCount);
            Arg("AccessLevel", accessLevels);
            Arg("UserId", userId);
            Arg("Locale", locale);
        }
    }
}
