/*
 * Converts downtime-occasion DTOs that carry the six CS fields into DtoWithCS, zoning begin and
 * end times by the DTO's time zone.
 */
using ASL.Services.Services.DowntimeOccasion;
using BRATAFEN.BL.Common.Classes;
using BRATAFEN.BL.Common.Extensions;
using System.Collections.Generic;

namespace ASLClient.Mapper
{
	public static class DtoWithCSMapper
	{
		/// <summary>
		/// BeginTime is read with .Value, so a DTO lacking it throws InvalidOperationException,
		/// while a null DTO maps to null. ProdPlace_Id is written to both ProdplaceId and
		/// ProdPlace_Id.
		/// </summary>
		public static DtoWithCS Map(DowntimeOccassionWithCSFieldsDTO dto) =>
			dto != null
			? new DtoWithCS
			{
				ProdplaceId = dto.ProdPlace_Id,
				BeginTime = dto.BeginTime.Value.GetZoned(dto.TimeZone.GetTZ()),
				EndTime = dto.EndTime?.GetZoned(dto.TimeZone.GetTZ()),

				LossTypeLocalized = dto.LossTypeLocalized,
				DTTypeName = dto.DTTypeName,
				DTTypeNameLocalized = dto.DTTypeNameLocalized,
				DTTypeGroupName = dto.DTTypeGroupName,
				DTTypeGroupNameLocalized = dto.DTTypeGroupNameLocalized,
				DowntimeTime = dto.DowntimeTime,
				Color = dto.Color,
				Notes = dto.Notes,

				CS1 = dto.CS1,
				CS2 = dto.CS2,
				CS3 = dto.CS3,
				CS4 = dto.CS4,
				CS5 = dto.CS5,
				CS6 = dto.CS6,
				Flag = dto.Flag,
				Manual = dto.Manual,
				ProdPlace_Id = dto.ProdPlace_Id
			}
			: null;

		/// <summary>
		/// A null sequence gives an empty list.
		/// </summary>
		public static List<DtoWithCS> Map(IEnumerable<DowntimeOccassionWithCSFieldsDTO> list) => list.MapList(Map);
	}
}
