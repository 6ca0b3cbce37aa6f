namespace BRATAFEN.BL.Common.Classes
{
    /// <summary>
    /// An attachment of a downtime occasion with its content.
    /// </summary>
    public class AttachByteData
    {
        public long Attachment_Id { get; set; }
        public long DTOccasion_Id { get; set; }
        public int FileType_Id { get; set; }
        public byte[] Attachment { get; set; }
    }
}
