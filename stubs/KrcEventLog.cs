// Replacement for the controller's event log library (BelneVel.KrcEventLog): every entry is
// written as one line (entry type, source, message) to the standard error stream of the moment.
using System;
using System.Diagnostics;

namespace BelneVel.KrcEventLog
{
    public enum ELogLevel { ERROR, INFO }

    public class Log : IDisposable
    {
        private readonly string source;

        public ELogLevel LogLevel { get; set; } = ELogLevel.INFO;

        public Log(string source)
        {
            this.source = source;
        }

        public void WriteEntry(string message, EventLogEntryType type)
        {
            Console.Error.WriteLine("{0} {1}: {2}", type, source, message.Replace("\r\n", " ").Replace('\n', ' '));
        }

        public void WriteEntry(string message, EventLogEntryType type, ELogLevel level)
        {
            if (level <= LogLevel)
                WriteEntry(message, type);
        }

        public void Dispose()
        {
            Console.Error.Flush();
        }
    }
}
