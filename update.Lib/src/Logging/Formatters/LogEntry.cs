using System;

namespace update.Lib.Logging.Formatters
{
    /// <summary>
    /// A single log record.
    /// </summary>
    public class LogEntry
    {
        /// <summary>
        /// The message to log.
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// Log-Level
        /// </summary>
        public LogLevel LogLevel { get; set; }

        /// <summary>
        /// Log-Facility
        /// </summary>
        public LogFacility Facility { get; set; }

        /// <summary>
        /// The exception to log.
        /// </summary>
        public Exception Exception { get; set; }

        /// <summary>
        /// Formats the entry with the default formatter.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // The default formatter is used when the entry is written to a plain writer, as with
            // FileLogWriter.
            return ToString(DefaultLogFormatter.Default);
        }

        /// <summary>
        /// Formats the entry with the given formatter.
        /// </summary>
        /// <param name="formatter"></param>
        /// <returns></returns>
        public string ToString(ILogFormatter formatter)
        {
            // The cast throws if the formatter returns something other than a string.
            // LogEntryFormatter, for example, returns a LogEntry.
            return (string) formatter.Format(Facility, LogLevel, Message, Exception);
        }
    }    
}
