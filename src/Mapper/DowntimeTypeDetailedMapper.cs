/*
 * Maps downtime types with their path into DowntimeTypeDetailed. Every field is copied directly
 * except the update time, which is placed in the time zone named by the DTO.
 */
using ASL.Client;
using NodaTime;
using BRATAFEN.BL.Common;
using BRATAFEN.BL.Common.Classes;
using BRATAFEN.BL.Common.Extensions;
using System.Collections.Generic;
using System.Linq;
using ASLDT = ASL.Services.Services.DowntimeType;

namespace ASLClient.Mapper
{
  public static class DowntimeTypeDetailedMapper
  {
    public static DowntimeTypeDetailed Map(ASLDT.DowntimeTypeWithPathDTO asl)
    {
      if (asl == null) return null;

      var BRATAFEN = new DowntimeTypeDetailed
      {
        Id = asl.Id,
        Color = asl.Color,
        Description = asl.Description,
        Direct = asl.Direct,
        DtTypeGroupId = asl.DtTypeGroupId,
        DTTypeLevel = asl.DTTypeLevel,
        EquipmentDt = asl.EquipmentDt,
        ErpCode = asl.ErpCode,
        Extra = asl.Extra,
        Flag = asl.Flag,
        FltIndex = asl.FltIndex,
        MustHaveNote = asl.MustHaveNote,
        Name = asl.Name,
        Notes = asl.Notes,
        Parent = asl.Parent,
        Path = asl.Path,
        ShortName = asl.ShortName,
        TerminalPoint = asl.TerminalPoint,
        Tooltip = asl.Tooltip,
        Updated = asl.Updated?.GetZoned(asl.TimeZoneId.GetTZ()),
        UserId = asl.UserId
      };
      return BRATAFEN;
    }

    public static List<DowntimeTypeDetailed> Map(IEnumerable<ASLDT.DowntimeTypeWithPathDTO> aslDTTypes)
    {
      // A null sequence gives an empty list rather than null, and a null item becomes a null entry
      // in the list.
      return aslDTTypes?.Select(Map).ToList() ?? new List<DowntimeTypeDetailed>();
    }
  }
}
