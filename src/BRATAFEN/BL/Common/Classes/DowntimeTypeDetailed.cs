/*
 * Describes one downtime type as plain properties. Its place in the tree appears three ways: the
 * Parent id, DTTypeLevel and the Path string, and the class does not keep them consistent.
 */
using NodaTime;

namespace BRATAFEN.BL.Common.Classes
{
    /// <summary>
    /// A downtime type with its place in the type tree and its settings.
    /// </summary>
    public class DowntimeTypeDetailed
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string ShortName { get; set; }
        public string Description { get; set; }
        public string Tooltip { get; set; }
        public string Color { get; set; }
        public int? DtTypeGroupId { get; set; }
        public int? DTTypeLevel { get; set; }
        /// <summary>
        /// Nullable, so a type can have no parent.
        /// </summary>
        public int? Parent { get; set; }
        public string Path { get; set; }
        /// <summary>
        /// These flags are bool?, so each has an unset state besides true and false.
        /// </summary>
        public bool? Direct { get; set; }
        public bool? EquipmentDt { get; set; }
        public bool? MustHaveNote { get; set; }
        public bool? TerminalPoint { get; set; }
        public string ErpCode { get; set; }
        public string Extra { get; set; }
        public int? Flag { get; set; }
        public int? FltIndex { get; set; }
        public string Notes { get; set; }
        /// <summary>
        /// NodaTime's ZonedDateTime holds the zone together with the local time, unlike a plain
        /// DateTime.
        /// </summary>
        public ZonedDateTime? Updated { get; set; }
        public int? UserId { get; set; }
    }
}
