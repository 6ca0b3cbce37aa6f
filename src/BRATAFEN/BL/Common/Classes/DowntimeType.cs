/*
 * A flat lookup record pairing a downtime type with its group. The ids are nullable so an entry
 * can carry null, names come both raw and localized, and the colors are strings whose format this
 * class never checks.
 */
namespace BRATAFEN.BL.Common.Classes
{
    /// <summary>
    /// A downtime type with its group, names and colors.
    /// </summary>
    public class DowntimeType
    {
        public int? DTType_Id { get; set; }
        public int? DTTypeGroup_Id { get; set; }
        public string LossTypeLocalized { get; set; }
        public string DTTypeName { get; set; }
        public string DTTypeNameLocalized { get; set; }
        public string DTTypeGroupName { get; set; }
        public string DTTypeGroupNameLocalized { get; set; }
        public string DTTypeColor { get; set; }
        public string DTTypeGroupColor { get; set; }
    }
}
