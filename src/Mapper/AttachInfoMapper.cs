/*
 * Copies three ids from AttachmentInfoDTO into AttachInfo. A null item maps to null, and a null
 * list maps through MapList to an empty list.
 */
using System.Collections.Generic;
using ASL.Services.Services.Attachments;
using BRATAFEN.BL.Common.Classes;
namespace ASLClient.Mapper
{
	public class AttachInfoMapper
	{
		public static AttachInfo Map(AttachmentInfoDTO attach)
			=> attach != null
			? new AttachInfo
			{
				FileType_Id = attach.FileType_Id,
				Attachment_Id = attach.Attachment_Id,
				DTOccasion_Id = attach.DTOccasion_Id
			}
			: null;

		public static List<AttachInfo> Map(List<AttachmentInfoDTO> list) => list.MapList(Map);
	}
}
