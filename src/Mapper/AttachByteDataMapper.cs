/*
 * Converts attachment DTOs into AttachByteData, decoding the Base64 payload string into bytes. A
 * null DTO maps to null.
 */
using System;
using System.Collections.Generic;
using ASL.Services.Services.Attachments;
using BRATAFEN.BL.Common.Classes;

namespace ASLClient.Mapper
{
    public static class AttachByteDataMapper
    {
        public static AttachByteData Map(AttachmentDTO asl)
        {
            if (asl != null)
            {
                // Convert.FromBase64String throws FormatException for text that is not valid
                // Base64 and ArgumentNullException when Attachment is null, so a bad payload fails
                // the whole mapping.
                var data = Convert.FromBase64String(asl.Attachment);

                return new AttachByteData 
                {
                    Attachment_Id = asl.Attachment_Id,
                    DTOccasion_Id = asl.DTOccasion_Id,
                    FileType_Id = asl.FileType_Id,
                    Attachment = data
                };
            }

            return null;

        }

        public static List<AttachByteData> Map(List<AttachmentDTO> list)
        {
            return list.MapList(Map);
        }


    }
}
