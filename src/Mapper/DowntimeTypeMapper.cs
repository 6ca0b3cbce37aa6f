/*
 * Maps downtime type summary DTOs into DowntimeType, substituting the c_Uncoded key for any
 * missing type or group name.
 */
using ASL.Client;
using BRATAFEN.BL.Common;
using BRATAFEN.BL.Common.Classes;
using System.Collections.Generic;
using System.Linq;
using ASLDT = ASL.Services.Services.DowntimeType;

namespace ASLClient.Mapper
{
  public static class DowntimeTypeMapper
  {
    public static DowntimeType Map(ASLDT.DTTypeCommonInfoDTO aslDTType)
    {
      DowntimeType downtimeType = null;
      if (aslDTType != null)
      {
        downtimeType = new DowntimeType
        {
          DTType_Id = aslDTType.DTType_Id,
          DTTypeGroup_Id = aslDTType.DTTypeGroup_Id,
          LossTypeLocalized = aslDTType.LossTypeLocalized,
          DTTypeName = aslDTType.DTTypeName ?? "c_Uncoded",
          DTTypeNameLocalized = aslDTType.DTTypeNameLocalized ?? "c_Uncoded",
          DTTypeGroupName = aslDTType.DTTypeGroupName ?? "c_Uncoded",
          DTTypeGroupNameLocalized = aslDTType.DTTypeGroupNameLocalized ?? "c_Uncoded",
          DTTypeColor = aslDTType.DTTypeColor,
          DTTypeGroupColor = aslDTType.DTTypeGroupColor
        };
      }

      return downtimeType;
    }

    public static List<DowntimeType> Map(IEnumerable<ASLDT.DTTypeCommonInfoDTO> aslDTTypes)
    {
      // A null sequence gives an empty list rather than null, unlike the mappers in this folder
      // that check for a null list and return null.
      return aslDTTypes?.Select(Map).ToList() ?? new List<DowntimeType>();
    }
  }
}
