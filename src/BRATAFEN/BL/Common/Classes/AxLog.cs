using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;

namespace BRATAFEN.BL.Common.Classes
{
    /// <summary>
    /// A named logger. Each entry goes to System.Diagnostics.Trace as one line and is kept in
    /// Entries (the latest MaxEntries), where a caller or a test can read it back.
    /// </summary>
    public class AxLog
    {
        public const int MaxEntries = 1000;

        private static readonly ConcurrentDictionary<string, AxLog> Loggers = new ConcurrentDictionary<string, AxLog>();

        private readonly List<Entry> entries = new List<Entry>();

        private AxLog(string name, bool debugEnabled)
        {
            Name = name;
            DebugEnabled = debugEnabled;
        }

        /// <summary>
        /// The logger of the name; every call with one name gives the same logger, made with the
        /// debugEnabled flag of the first call. Debug entries are written only when it is true.
        /// </summary>
        public static AxLog Logger(string name, bool debugEnabled)
        {
            return Loggers.GetOrAdd(name, n => new AxLog(n, debugEnabled));
        }

        public string Name { get; }

        public bool DebugEnabled { get; }

        /// <summary>A copy of the kept entries, oldest first.</summary>
        public IReadOnlyList<Entry> Entries
        {
            get
            {
                lock (entries)
                {
                    return entries.ToArray();
                }
            }
        }

        public void Info(string message) => Write("INFO", message, null);

        public void Debug(string message)
        {
            if (DebugEnabled)
                Write("DEBUG", message, null);
        }

        public void DebugFormat(string format, params object[] args)
        {
            if (DebugEnabled)
                Write("DEBUG", string.Format(format, args), null);
        }

        public void Error(string message) => Write("ERROR", message, null);

        public void Error(string message, Exception exception) => Write("ERROR", message, exception);

        public void ErrorFormat(string format, params object[] args) => Write("ERROR", string.Format(format, args), null);

        public void Exception(Exception exception) => Write("ERROR", exception?.Message, exception);

        public void Exception(string message, Exception exception) => Write("ERROR", message, exception);

        private void Write(string level, string message, Exception exception)
        {
            var entry = new Entry(DateTime.Now, level, message, exception);
            lock (entries)
            {
                if (entries.Count == MaxEntries)
                    entries.RemoveAt(0);
                entries.Add(entry);
            }
            Trace.WriteLine(entry.ToString(), Name);
        }

        public class Entry
        {
            public Entry(DateTime time, string level, string message, Exception exception)
            {
                Time = time;
                Level = level;
                Message = message;
                Exception = exception;
            }

            public DateTime Time { get; }
            public string Level { get; }
            public string Message { get; }
            public Exception Exception { get; }

            public override string ToString() =>
                $"{Time:yyyy-MM-dd HH:mm:ss.fff} {Level} {Message}" + (Exception != null ? " " + Exception : "");
        }
    }
}
