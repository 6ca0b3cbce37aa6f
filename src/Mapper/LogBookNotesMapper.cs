/*
 * Converts log-book note statuses into LogBookNotes, tagging each note with the given production
 * place id and flattening name lists into text.
 */
using ASL.Services.Services.LogBookNote;
using BRATAFEN.BL.Common.Classes;
using System.Collections.Generic;

namespace ASLClient.Mapper
{
	public static class LogBookNotesMapper
	{
		/// <summary>
		/// A null IsRead counts as 0. Each name list is joined with ", ", so ["A","B"] becomes "A,
		/// B" and a null list becomes an empty string.
		/// </summary>
		public static LogBookNotes Map(LogBookNoteStatus logBookData, int prodPlaceId = 0) =>
			logBookData != null
			? new LogBookNotes
			{
				Notes_PP_Id = prodPlaceId,
				Note_Id = logBookData.Id,
				Note_Creation_Date = logBookData.CreationDate,
				Note_Text = logBookData.Text,
				Note_Signature = logBookData.Signature,
				Note_Reading_Status = logBookData.IsRead ?? 0,
				Note_Target_Team_Names = string.Join(", ", logBookData.TargetTeams ??  new List<string>()),
				Note_Target_PP_Names = string.Join(", ", logBookData.TargetProdplaces ?? new List<string>()),
				Note_Selected_PP_Names = string.Join(", ", logBookData.SelectionProdplaces ?? new List<string>()),
			}
			: null;

		/// <summary>
		/// Because of ?., a null list returns null rather than an empty list.
		/// </summary>
		public static List<LogBookNotes> Map(this IEnumerable<LogBookNoteStatus> list, int prodPlaceId = 0) => list?.MapList(asl => Map(asl, prodPlaceId));
	}
}
