// Stand-in for the ASL service SDK: the client of log book notes.
using System.Collections.Generic;
using ASL.Services.Services.LogBookNote;

namespace ASL.Client.LogBookNote
{
    public class LogBookNoteStatusClient : ASLClientBase<List<LogBookNoteStatus>>
    {
        public LogBookNoteStatusClient(string baseUrl, int maxAge, DataFilter filter, string signature, bool noteWithoutProdPlace) : base(baseUrl, maxAge)
        {
            Arg(filter);
            Arg("Signature", signature);
            Arg("NoteWithoutProdPlace", noteWithoutProdPlace);
        }
    }
}
