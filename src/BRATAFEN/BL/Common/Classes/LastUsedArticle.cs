/*
 * Describes one article last run on an operator station as plain properties. Article_Id,
 * OperatorStationId and OrderCount are non-nullable ints that read 0 when unset, and the rest are
 * nullable. LastUsedDate and Updated are DateTime? values with no zone.
 */
using System;

namespace BRATAFEN.BL.Common.Classes
{
    /// <summary>
    /// An article recently run on an operator station, with when it was last used.
    /// </summary>
    public class LastUsedArticle
    {
        public int Article_Id { get; set; }
        public string ArticleNumber { get; set; }
        public string ArticleDescription { get; set; }
        public int? ArticleType { get; set; }
        public int OperatorStationId { get; set; }
        /// <summary>
        /// A nullable long, the same type Oee uses for its PeriodKeyId.
        /// </summary>
        public long? PeriodKeyId { get; set; }
        public DateTime? LastUsedDate { get; set; }
        public DateTime? Updated { get; set; }
        public int OrderCount { get; set; }
        public string Notes { get; set; }
        public bool NotActive { get; set; }
        public double? InStock { get; set; }
        public int? MonitorId { get; set; }
        public int? MonitorStatus { get; set; }
        public int? NumberOfPersons { get; set; }
        /// <summary>
        /// Two estimated cycle times are kept side by side, one taken from an external system; the
        /// class does not choose between them.
        /// </summary>
        public double? EstimatedCycleTime { get; set; }
        public double? EstCycleTimeFromExternalSystem { get; set; }
        public double? RiggTime { get; set; }
        public double? AmountPerPulseStart { get; set; }
        public double? UnitPerPulseFactor { get; set; }
        public double? OperationsPerUnitAtStart { get; set; }
        public double? OperationsPerUnitAtEnd { get; set; }
        /// <summary>
        /// There are ten CS fields here, against eight in ArticleStat and eighteen in
        /// OrderDetailed. Because the counts differ per class, copying between them must map the
        /// fields by hand.
        /// </summary>
        public string CS1 { get; set; }
        public string CS2 { get; set; }
        public string CS3 { get; set; }
        public string CS4 { get; set; }
        public string CS5 { get; set; }
        public string CS6 { get; set; }
        public string CS7 { get; set; }
        public string CS8 { get; set; }
        public string CS9 { get; set; }
        public string CS10 { get; set; }
    }
}
