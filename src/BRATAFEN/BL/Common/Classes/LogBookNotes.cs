using System;

namespace BRATAFEN.BL.Common.Classes
{
    /// <summary>
    /// A log book note with its targets; the name lists are joined with ", ".
    /// </summary>
    public class LogBookNotes
    {
        public int Notes_PP_Id { get; set; }
        public int Note_Id { get; set; }
        public DateTime? Note_Creation_Date { get; set; }
        public string Note_Text { get; set; }
        public string Note_Signature { get; set; }
        public int Note_Reading_Status { get; set; }
        public string Note_Target_Team_Names { get; set; }
        public string Note_Target_PP_Names { get; set; }
        public string Note_Selected_PP_Names { get; set; }
    }
}
