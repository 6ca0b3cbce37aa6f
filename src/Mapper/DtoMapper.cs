/*
 * Converts downtime-occasion DTOs into Dto objects whose begin and end times are zoned by the
 * DTO's time zone. Null items map to null.
 */
using ASL.Services.Services.DowntimeOccasion;
using BRATAFEN.BL.Common.Classes;
using BRATAFEN.BL.Common.Extensions;
using System;
using System.Collections.Generic;

namespace ASLClient.Mapper
{
	public static class DtoMapper
	{
		public static Dto Map(DowntimeOccasionDTO dto)
		{
			if (dto == null)
				return null;

			// A DTO without a begin time raises an exception, which also stops a list mapping
			// part-way.
			if (!dto.BeginTime.HasValue)
				throw new ArgumentNullException("Begin time of DowntimeOccasionDTO is null");

			return new Dto()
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
				Notes = dto.Notes
			};
		}

		/// <summary>
		/// A null sequence yields an empty list via MapList.
		/// </summary>
		public static List<Dto> Map(IEnumerable<DowntimeOccasionDTO> dtos) => dtos.MapList(Map);
	}
}
