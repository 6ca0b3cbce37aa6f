// Stand-in for the ASL service SDK: downtime type group DTO.
namespace ASL.Services.Services.DowntimeTypeGroup
{
    /// <summary>A downtime type group with its loss type.</summary>
    public class DowntimeTypeGroupDTO
    {
        public int DTTypeGroup_Id { get; set; }
        public string DTTypeGroupName { get; set; }
        public string DTTypeGroupNameLocalized { get; set; }
        public string Color { get; set; }
        public int LossType { get; set; }
        public string LossTypeLocalized { get; set; }
    }
}
