namespace BRATAFEN.BL.Common.Classes
{
    /// <summary>
    /// An attachment of a downtime occasion, without its content.
    /// </summary>
    public class AttachInfo
    {
        public long Attachment_Id { get; set; }
        public long DTOccasion_Id { get; set; }
        public int FileType_Id { get; set; }
    }
}
