using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Xml;

namespace update.Lib.Logging.Formatters
{
    /// <summary>
    /// Formats log entries as syslog messages.
    /// </summary>
    public class SysLogFormatter : DefaultLogFormatter
    {
        /// <summary>
        /// Format provider for the timestamp.
        /// </summary>
        protected static readonly DateTimeFormatInfo DateTimeFormat = new DateTimeFormatInfo();

        /// <summary>
        /// The counter is static, so all formatter instances in the app domain share one sequence.
        /// </summary>
        private static int _sequenceId;

        /// <summary>
        /// Separator between the message parts.
        /// </summary>
        protected const string Separator = " ";

        /// <summary>
        /// Maximum length of a syslog message.
        /// </summary>
        public int MaxMessageLength { get; set; }

        /// <summary>
        /// Application information written into each message.
        /// </summary>
        protected virtual ApplicationLogInfo ApplicationInfo
        {
            // This is rebuilt on every message. Name and version come from the file version
            // resource of the assembly holding this code. Subclasses override it to add Details.
            get
            {
                var versionInfo = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
                return new ApplicationLogInfo
                {
                    Name = versionInfo.ProductName,
                    ProductName = versionInfo.ProductName,
                    ProductVersion = versionInfo.ProductVersion,
                };
            }
        }

        /// <summary>
        /// Configures the formatter from settings.
        /// </summary>
        /// <param name="nodeFormatter">Settings</param>
        public override void Create(XmlNode nodeFormatter)
        {
            base.Create(nodeFormatter);

            // Returning here skips the 65000 default below, so MaxMessageLength keeps its current
            // value, 0 unless set elsewhere.
            if (nodeFormatter == null || nodeFormatter.Attributes == null)
            {
                return;
            }

            MaxMessageLength = 65000;

            var attribute = nodeFormatter.Attributes["maxMessageLength"];
            int maxMessageLength;

            if (attribute != null && int.TryParse(attribute.Value, out maxMessageLength))
            {
                MaxMessageLength = maxMessageLength;
            }
        }

        /// <summary>
        /// Formats the log message
        /// </summary>
        /// <param name="facility">Log-Facility</param>
        /// <param name="logLevel">Log-Level</param>
        /// <param name="message">The message to log</param>
        /// <param name="ex">Add to message. 'exception'</param>
        /// <returns>The log message ready to be logged</returns>
        public override object Format(LogFacility facility, LogLevel logLevel, string message, Exception ex)
        {
            var application = ApplicationInfo;
            if (application == null)
            {
                return null;
            }

            var stringBuilder = new StringBuilder();

            // Begin: Log message meta data.
            stringBuilder.AppendFormat("<{0}>", ToSyslogLevel(logLevel) + /*Always user message*/ 8 * 17);
            stringBuilder.Append("1");                                              // syslog message version
            stringBuilder.Append(Separator);
            // The "o" format writes ISO 8601 local time including the UTC offset.
            stringBuilder.Append(DateTime.Now.ToString("o", DateTimeFormat));       // Timestamp
            stringBuilder.Append(Separator);
            stringBuilder.Append(Environment.MachineName);                          // Hostname
            stringBuilder.Append(Separator);
            stringBuilder.Append(application.Name);                                // Application name
            stringBuilder.Append(Separator);
            var process = Process.GetCurrentProcess();
            stringBuilder.AppendFormat("{0}[{1}]", process.ProcessName, process.Id);   // Process ID
            stringBuilder.Append(Separator);
            stringBuilder.Append(facility);                                         // Message-ID/facility
            stringBuilder.Append(Separator);

            Interlocked.Increment(ref _sequenceId);

            // structered element - meta data
            stringBuilder.AppendFormat("[meta sequenceId=\"{0}\"]", _sequenceId);

            // structured element - origin
            stringBuilder.Append("[origin enterpriseId=\"40098\"");
            stringBuilder.Append(Separator);
            stringBuilder.AppendFormat("software=\"{0}\"", application.ProductName);
            stringBuilder.Append(Separator);
            stringBuilder.AppendFormat("swVersion=\"{0}\"]", application.ProductVersion);

            // structured element - log details
            stringBuilder.Append("[log@40098");
            stringBuilder.Append(Separator);
            stringBuilder.AppendFormat("thread=\"{0}\"", Thread.CurrentThread.ManagedThreadId);

            // The base ApplicationInfo never sets Details, so only overrides add pairs here.
            if (application.Details != null)
            {
                foreach (var details in application.Details)
                {
                    stringBuilder.Append(Separator);
                    stringBuilder.AppendFormat("{0}=\"{1}\"", details.Key, details.Value);
                }
            }

            stringBuilder.Append("]");
            stringBuilder.Append(Separator);

            // End: Log message meta data.

            // This part of the log message will be trimmed when too long.
            var specials = new StringBuilder();

            if (LogMemory)
            {
                // The working set is right-aligned in a 10-character field.
                specials.AppendFormat("{0,10}", Environment.WorkingSet);
                specials.Append(Separator);
            }

            if (LogException && ex != null)
            {
                // This line break becomes a space when the newlines are replaced below.
                specials.AppendLine(Separator);
                AppendException(specials, ex);
            }

            AppendSpecials(specials);

            // Trim message if it would be too long.
            var limit = MaxMessageLength - (stringBuilder.Length + specials.Length);
            if (limit < 0)
            {
                // Room for text is so narrow, that none can be used. 'stringBuilder' has reached max limit.
                // Special will be the first part of the log message and will then be cut, too.
                stringBuilder.Append(specials.ToString().Substring(0, Math.Max(0, specials.Length + limit)));
            }
            else
            {
                // Display maximum text that will fit with the maximum limit.
                stringBuilder.Append(message.Length > limit ? message.Substring(0, limit) : message);
                stringBuilder.Append(specials);
            }

            // Delete all cr/lf and replace with space.
            var syslogMessage = stringBuilder
                .Replace("\r", string.Empty)
                .Replace("\n", Separator)
                .ToString();

            // Enshure limit over complete text.
            return syslogMessage.Length > MaxMessageLength
                ? syslogMessage.Substring(0, MaxMessageLength)
                : syslogMessage;
        }

        /// <summary>
        /// This gives RFC 5424 severities 0–7. Every other level, including Debug and Verbose, maps
        /// to 7.
        /// </summary>
        private static int ToSyslogLevel(LogLevel level)
        {
            switch (level)
            {
                case LogLevel.Emergency:
                    return 0;
                case LogLevel.Alert:
                    return 1;
                case LogLevel.Critical:
                    return 2;
                case LogLevel.Error:
                    return 3;
                case LogLevel.Warning:
                    return 4;
                case LogLevel.Notice:
                    return 5;
                case LogLevel.Info:
                    return 6;
                default:
                    return 7;
            }
        }

        /// <summary>
        /// Application information for the syslog message.
        /// </summary>
        protected class ApplicationLogInfo
        {
            /// <summary>
            /// Application name
            /// </summary>
            public string Name { get; set; }

            /// <summary>
            /// Product name
            /// </summary>
            public string ProductName { get; set; }

            /// <summary>
            /// Product version
            /// </summary>
            public string ProductVersion { get; set; }

            /// <summary>
            /// Additional key/value pairs for the log details element.
            /// </summary>
            public IList<KeyValuePair<string, string>> Details { get; set; }
        }
    }
}
