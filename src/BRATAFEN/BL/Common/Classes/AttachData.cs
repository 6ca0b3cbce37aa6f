using ASL.Services.Services.Attachments;
using NodaTime;

namespace BRATAFEN.BL.Common.Classes
{
    /// <summary>
    /// The content of a downtime attachment: Base64 for a stored file, the path or URI for a link.
    /// </summary>
    public class AttachData
    {
        public long Dto_Id { get; set; }
        public long Attach_Id { get; set; }
        public AttachmentDataType DataType { get; set; }
        public string Data { get; set; }
        public string Notes { get; set; }
        public string Operator { get; set; }
        public ZonedDateTime Updated { get; set; }
        public bool Success { get; set; }
    }
}
