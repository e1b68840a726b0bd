using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using update.Lib.Contracts;
using update.Lib.Logging;

namespace update.Configuration.Lib
{
    /// <summary>
    /// Helper for configuration operations which perform a complete update operation.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix", Justification = "LogWriterCollection? Are you serious?")]
    public sealed class LogWriter : IEnumerable<LogLine>, ILog
    {
        private readonly IList<LogLine> _lines = new List<LogLine>();
        /// <summary>
        /// Holds the most severe level written so far; None means nothing has been written since
        /// creation or Clear.
        /// </summary>
        private LogLevel _minLogLevel;
        private LogLevel _logLevel = LogLevel.Info;

        /// <summary>
        /// Creates a new instance of this class.
        /// </summary>
        public LogWriter()
        {
        }

        /// <summary>
        /// Gets a log iterator over log lines for only errors.
        /// </summary>
        public IEnumerator<LogLine> Errors
        {
            // Lower LogLevel values are more severe, so "<= Error" includes every level at or
            // above error severity.
            get { return _lines.Where(line => line.Severity <= LogLevel.Error).GetEnumerator(); }
        }

        /// <summary>
        /// Gets the minimum <see cref="LogLevel"/> that should be written to the log.
        /// </summary>
        public LogLevel LogLevel
        {
            get { return _logLevel; }
            set { _logLevel = value; }
        }

        public bool HasErrors
        {
            get
            {
                // None has to be excluded because it would otherwise pass the "<= Error" test.
                return _minLogLevel != LogLevel.None && _minLogLevel <= LogLevel.Error;
            }
        }

        IEnumerator<LogLine> IEnumerable<LogLine>.GetEnumerator()
        {
            return _lines.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _lines.GetEnumerator();
        }

        /// <summary>
        /// Writes a message to the log.
        /// </summary>
        /// <param name="message"> The message to write to the log. If <b>null</b>, writing to the log is skipped.</param>
        public void Write(LogFacility facility, LogLevel logLevel, string message, Exception ex)
        {
            // Lines less severe than the configured level are dropped before any exception is
            // unwound.
            if (logLevel > LogLevel) return;

            if (ex == null)
            {
                Write(facility, logLevel, message);
            }
            else
            {
                // Writes one line per exception in the inner chain. Only the first line carries
                // the message, because it is nulled afterwards.
                while (ex != null)
                {
                    var full = string.IsNullOrEmpty(message) ? ex.Message : message + "\r\n" + ex.Message;
                    Write(new LogLine(facility, logLevel, full));

                    message = null;

                    // Stops an exception that refers to itself as inner exception from looping
                    // forever.
                    if (ex.InnerException == ex)
                        break;
                    ex = ex.InnerException;
                }
            }
        }

        /// <summary>
        /// Writes a message to the log.
        /// </summary>
        /// <param name="message"> The message to write to the log. If <b>null</b>, writing to the log is skipped.</param>
        public void Write(LogFacility facility, LogLevel logLevel, string message)
        {
            if (logLevel > LogLevel) return;

            Write(new LogLine(facility, logLevel, message));
        }

        /// <summary>
        /// Clears the buffered error and warning messages.
        /// </summary>
        public void Clear()
        {
            _lines.Clear();
            // Resets severity tracking so HasErrors is false again after clearing.
            _minLogLevel = LogLevel.None;
        }

        public string[] ToStringArray()
        {
            return _lines.Select(line => line.Message).ToArray();
        }

        #region Internals

        /// <summary>
        /// The protocol succeeds only when no line at error severity or worse has been written.
        /// </summary>
        internal Protocol CreateProtocol()
        {
            return new Protocol
                        {
                            Success = !HasErrors,
                            Lines = _lines.Select(line => line.Message).ToArray(),
                        };
        }

        private void Write(LogLine logLine)
        {
            if (logLine == null) throw new ArgumentNullException("logLine");

            // Lines with a null message are still buffered and count toward severity; they are
            // just not forwarded to the common log.
            _lines.Add(logLine);

            // DIVERGENCE: LogWriter writes to common log - we do not know what legacy does. We must extend legacy anyway.
            if (logLine.Message != null)
                Log.Current.Write(LogFacilities.Default, logLine.Severity, logLine.Message);

            // Keeps the lowest, meaning most severe, level seen; the None check seeds it on the
            // first line.
            if (logLine.Severity < _minLogLevel || _minLogLevel == LogLevel.None)
                _minLogLevel = logLine.Severity;
        }

        #endregion Internals
    }

    public class LogLine
    {
        private readonly string _message;
        private readonly LogLevel _severity;
        private readonly LogFacility _logFacility;

        public LogLine(LogFacility facility, LogLevel severity, string line)
        {
            _logFacility = facility;
            _severity = severity;
            _message = line;
        }

        public LogLevel Severity
        {
            get { return _severity; }
        }

        public string Message
        {
            get { return _message; }
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "LogFacility: {2}, Severity: {1}, Message: {0}", _message, _severity, _logFacility);
        }
    }
}
