/*
 * Carries one downtime occasion as settable properties. FromDate is a required ZonedDateTime,
 * while ToDate and Updated are nullable, so an occasion can be held without an end time.
 * DowntimeTime is a separate nullable double and is not derived from the two dates.
 */
using NodaTime;

namespace BRATAFEN.BL.Common.Classes
{
    /// <summary>
    /// A downtime occasion with its coding, notes and context; times in the place's time zone.
    /// </summary>
    public class DtoDetailed
    {
        public int DtOccasion_Id { get; set; }
        public int Prodplace_Id { get; set; }
        public string ProdPlaceDescription { get; set; }
        /// <summary>
        /// The type id is a nullable long, while DtOccasion_Id and Prodplace_Id are ints; a null
        /// here leaves the occasion without a type.
        /// </summary>
        public long? DtType_Id { get; set; }
        public string DTTypeName { get; set; }
        public string DTTypeNameLocalized { get; set; }
        public string Color { get; set; }
        public ZonedDateTime FromDate { get; set; }
        public ZonedDateTime? ToDate { get; set; }
        public ZonedDateTime? Updated { get; set; }
        public double? DowntimeTime { get; set; }
        public string Notes { get; set; }
        public string Improvements { get; set; }
        public string Description { get; set; }
        public int? Flag { get; set; }
        public bool? Manual { get; set; }
        public bool? Exported { get; set; }
        public int? PauseCease { get; set; }
        /// <summary>
        /// Source is a plain int that defaults to 0, unlike the nullable Flag and PauseCease above.
        /// </summary>
        public int Source { get; set; }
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
        /// <summary>True once the occasion has ended.</summary>
        public bool IsConfirmedByAxs { get; set; }
        /// <summary>
        /// The export date is nullable and separate from MaintSysToBeExported and
        /// MaintSysExportStatus; the class does not keep the three in step.
        /// </summary>
        public ZonedDateTime? MaintSysExportDate { get; set; }
        public bool MaintSysToBeExported { get; set; }
        public string MaintSysExportStatus { get; set; }
    }
}
