/*
 * Converts ASL downtime statistics DTOs into the common DowntimeStatistics type by copying each
 * property directly, including the CS1–CS6 fields, begin and end times, ids and coding details. A
 * null DTO maps to null. A null sequence also maps to null rather than an empty list; otherwise
 * the list extension hands the single-item Map to MapList.
 */
using ASL.Client;
using NodaTime;
using BRATAFEN.BL.Common;
using BRATAFEN.BL.Common.Extensions;
using System.Collections.Generic;
using ASLDT = ASL.Services.Services.DowntimeOccasion;
using BRATAFEN.BL.Common.Classes;
using ASL.Abstract.Entities;
using ASLClient.Entities;

namespace ASLClient.Mapper
{
  public static class DowntimeStatisticsMapper
  {
    public static DowntimeStatistics Map(ASLDT.DowntimeStatisticsDTO asl)
    {
      // Stays null when asl is null, and that null is what gets returned.
      DowntimeStatistics BRATAFEN = null;
      if (asl != null)
      {
        BRATAFEN = new DowntimeStatistics
        {
          BeginTime = asl.BeginTime,
          CodedBy = asl.CodedBy,
          CodedByName = asl.CodedByName,
          Color = asl.Color,
          CS1 = asl.CS1,
          CS2 = asl.CS2,
          CS3 = asl.CS3,
          CS4 = asl.CS4,
          CS5 = asl.CS5,
          CS6 = asl.CS6,
          Department_Id = asl.Department_Id,
          Description = asl.Description,
          DivisionType = (ASLClient.Entities.FactoryDivision)asl.DivisionType,
          DowntimeTotal = asl.DowntimeTotal,
          DowntimeWithinSpecifiedPeriod = asl.DowntimeWithinSpecifiedPeriod,
          DTOccasion_Id = asl.DTOccasion_Id,
          DTTypeGroup_Id = asl.DTTypeGroup_Id,
          DTTypeName = asl.DTTypeName,
          DTTypeNameLocalized = asl.DTTypeNameLocalized,
          DTType_Id = asl.DTType_Id,
          EndTime = asl.EndTime,
          Exported = asl.Exported,
          FactoryDivisionId=asl.FactoryDivisionId,
          Flag = asl.Flag,
          Improvements = asl.Improvements,
          LossType = asl.LossType,
          Manual = asl.Manual,
          Notes = asl.Notes,
          OperatorStation_Id = asl.OperatorStation_Id,
          OrderNumber = asl.OrderNumber,
          Order_Id = asl.Order_Id,
          PauseCease = asl.PauseCease,
          ProdPlace_Id = asl.ProdPlace_Id,
          ProdPlaceDes = asl.ProdPlaceDes,
          ProductNumber = asl.ProductNumber,
          Site_Id = asl.Site_Id,
          TeamName = asl.TeamName,
          Team_Id = asl.Team_Id,
          Updated = asl.Updated
        };
      }
      return BRATAFEN;
    }

    /// <summary>
    /// Declared as an extension method, so callers can write dtoList.Map().
    /// </summary>
    public static List<DowntimeStatistics> Map(this IEnumerable<ASLDT.DowntimeStatisticsDTO> list)
    {
      if (list == null)
        return null;
      return list.MapList(Map);
    }
  }
}
