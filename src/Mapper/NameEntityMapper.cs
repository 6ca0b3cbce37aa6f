/*
 * Converts NameDTO objects into NameEntity, casting the service's EntityType value to EntityType.
 * Null maps to null.
 */
using System.Collections.Generic;
using ASL.Services.Services.Name;
using ASLClient.Entities;

namespace ASLClient.Mapper
{
	public static class NameEntityMapper
	{
		public static NameEntity Map(NameDTO asl) => asl != null
			? new NameEntity
			{
				Color = asl.Color,
				Description = asl.Description,
				EntityType = (EntityType)asl.EntityType,
				Id = asl.Id,
				LocalizedName = asl.LocalizedName,
				Name = asl.Name,
				SortOrderNo = asl.SortOrderNo
			}
			: null;

		/// <summary>
		/// A null list gives null, because ?. skips MapList.
		/// </summary>
		public static List<NameEntity> Map(this IEnumerable<NameDTO> list) => list?.MapList(Map);
	}
}
