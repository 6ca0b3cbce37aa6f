/*
 * Converts detailed downtime-occasion DTOs into DtoDetailed objects. Each timestamp becomes a
 * zoned time in the zone named by the DTO, and a few flags are derived from raw fields.
 */
using ASL.Services.Services.DowntimeOccasion;
using BRATAFEN.BL.Common.Classes;
using BRATAFEN.BL.Common.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ASLClient.Mapper
{
	public static class DtoDetailedMapper
	{
		/// <summary>
		/// A null DTO gives null. A DTType_Id that is null or -1 yields the "c_Uncoded" key for
		/// both type names. IsConfirmedByAxs is true only when EndTime is set. MaintSysToBeExported
		/// treats null as "0" and trims the text, so " 1 " gives true and "0" gives false.
		/// DTOccasion_Id is narrowed to int.
		/// </summary>
		public static DtoDetailed Map(DowntimeOccasionDetailedDTO dto) => dto != null
			? new DtoDetailed
			{
				Prodplace_Id = dto.ProdPlace_Id,
				DtOccasion_Id = (int) dto.DTOccasion_Id,
				DtType_Id = dto.DTType_Id,
				Notes = dto.Notes,
				Improvements = dto.Improvements,
				Updated = dto.Updated?.GetZoned(dto.TimeZone.GetTZ()),

				FromDate = dto.BeginTime.GetZonedOrNow(dto.TimeZone.GetTZ()),
				ToDate = dto.EndTime?.GetZoned(dto.TimeZone.GetTZ()),
				Flag = dto.Flag,

				TeamName = dto.TeamName,
				ProdPlaceDescription = dto.ProdPlaceDescription,
				DTTypeName = dto.DTType_Id.GetValueOrDefault(-1L) == -1L ? "c_Uncoded" : dto.DTTypeName,
				DTTypeNameLocalized = dto.DTType_Id.GetValueOrDefault(-1L) == -1L ? "c_Uncoded" : dto.DTTypeNameLocalized,
				DowntimeTime = dto.DowntimeTime,
				Manual = dto.Manual,
				Color = dto.Color,
				Exported = dto.Exported,

				CS1 = dto.CS1,
				CS2 = dto.CS2,
				CS3 = dto.CS3,
				CS4 = dto.CS4,
				CS5 = dto.CS5,
				CS6 = dto.CS6,
				CodedBy = dto.CodedBy,
				CodedByName = dto.CodedByName,

				Description = dto.Description,
				OrderNumber = dto.OrderNumber,
				PauseCease = dto.PauseCease,
				ProductNumber = dto.ProductNumber,
				TeamID = dto.TeamID,
				Source = dto.Source.GetValueOrDefault(),
				IsConfirmedByAxs = dto.EndTime != null,

				MaintSysExportDate = dto.MaintSysExportDate?.GetZoned(dto.TimeZone.GetTZ()),
				MaintSysToBeExported = (dto.MaintSysToBeExported?? "0").Trim() == "1",
				MaintSysExportStatus = dto.MaintSysExportStatus
			}
			: null;

		/// <summary>
		/// A null list yields an empty list, and null items stay as null entries.
		/// </summary>
		public static List<DtoDetailed> Map(this List<DowntimeOccasionDetailedDTO> dtos) =>
			dtos?.Select(Map).ToList() ?? new List<DtoDetailed>();
	}
}
