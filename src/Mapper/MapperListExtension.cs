/*
 * Projects each item through map into a new list. A null source gives an empty list, never null.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ASLClient.Mapper
{
	public static class MapperListExtension
	{
		public static List<TTo> MapList<TFrom, TTo>(this IEnumerable<TFrom> list, Func<TFrom, TTo> map) =>
			list?.Select(map).ToList() ?? new List<TTo>();
	}
}
