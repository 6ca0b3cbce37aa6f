// Stand-in for the ASL service SDK: attachments of downtimes and the clients that list and fetch them.
using System.Collections.Generic;
using ASL.Client;

namespace ASL.Services.Services.Attachments
{
    /// <summary>How an attachment's data is held: the file itself or a link to it.</summary>
    public enum AttachmentDataType
    {
        Unknown,
        FileDB,
        LinkDB
    }

    /// <summary>An attachment of a downtime, without its content.</summary>
    public class AttachmentInfoDTO
    {
        public long Attachment_Id { get; set; }
        public long DTOccasion_Id { get; set; }
        public int FileType_Id { get; set; }
    }

    /// <summary>An attachment of a downtime with its content, Base64-encoded.</summary>
    public class AttachmentDTO
    {
        public long Attachment_Id { get; set; }
        public long DTOccasion_Id { get; set; }
        public int FileType_Id { get; set; }
        public string Attachment { get; set; }
    }

    public class AttachmentListForDTOClient : ASLClientBase<List<AttachmentInfoDTO>>
    {
        public AttachmentListForDTOClient(string baseUrl, string dtoIds) : base(baseUrl)
        {
            Arg("DTOccasion_Id", dtoIds);
        }
    }

    public class AttachmentClient : ASLClientBase<List<AttachmentDTO>>
    {
        public AttachmentClient(string baseUrl, string attachmentIds) : base(baseUrl)
        {
            Arg("Attachment_Id", attachmentIds);
        }
    }
}
