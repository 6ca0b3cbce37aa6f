using System;
using System.Collections.Concurrent;
using System.Diagnostics;

namespace BRATAFEN.BL.Common.Classes
{
    /// <summary>
    /// A named logger. Each entry goes to System.Diagnostics.Trace as one line.
    /// </summary>
    public class AxLog
    {
        private static readonly ConcurrentDictionary<string, AxLog> Loggers = new ConcurrentDictionary<string, AxLog>();

        private readonly string name;

        private readonly bool debugEnabled;

        private AxLog(string name, bool debugEnabled)
        {
            this.name = name;
            this.debugEnabled = debugEnabled;
        }

        /// <summary>
        /// The logger of the name; every call with one name gives the same logger, made with the
        /// debugEnabled flag of the first call. Debug entries are written only when it is true.
        /// </summary>
        public static AxLog Logger(string name, bool debugEnabled)
        {
            return Loggers.GetOrAdd(name, n => new AxLog(n, debugEnabled));
        }

        public void Info(string message) => Write("INFO", message, null);

        public void Debug(string message)
        {
            if (debugEnabled)
                Write("DEBUG", message, null);
        }

        public void DebugFormat(string format, params object[] args)
        {
            if (debugEnabled)
                Write("DEBUG", string.Format(format, args), null);
        }

        public void Error(string message) => Write("ERROR", message, null);

        public void Error(string message, Exception exception) => Write("ERROR", message, exception);

        public void ErrorFormat(string format, params object[] args) => Write("ERROR", string.Format(format, args), null);

        public void Exception(Exception exception) => Write("ERROR", exception?.Message, exception);

        public void Exception(string message, Exception exception) => Write("ERROR", message, exception);

        private void Write(string level, string message, Exception exception)
        {
            Trace.WriteLine($"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} {level} {message}" + (exception != null ? " " + exception : ""), name);
        }
    }
}
