using System;
using System.Xml;

namespace update.Lib.Logging.Formatters
{
    /// <summary>
    /// Formatter, der den LogEntry vor dem loggen nicht in ein string umwandelt.
    /// </summary>
    public class LogEntryFormatter : ILogFormatter
    {
        /// <summary>
        /// Name of formatter
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Configures logging from settings
        /// </summary>
        /// <param name="nodeFormatter">Settings</param>
        public void Create(XmlNode nodeFormatter)
        {
            // The name is the only setting this formatter reads.
            if (nodeFormatter == null)
            {
                throw new ArgumentNullException("nodeFormatter");
            }

            // <Formatters><Formatter name="console" type=".Log.Formatters.LogEntryFormatter, update.Lib" /></Formatters>
            var attribute = nodeFormatter.Attributes == null ? null : nodeFormatter.Attributes["name"];
            // An empty name is rejected just like a missing one.
            if (attribute == null || 0 >= attribute.Value.Length)
            {
                throw new ArgumentException("Missing or empty attribute 'name'.", "nodeFormatter");
            }

            Name = attribute.Value;
        }

        #region Helper

        /// <summary>
        /// Formats the log message
        /// </summary>
        /// <param name="facility">Log-Facility</param>
        /// <param name="logLevel">Log-Level</param>
        /// <param name="message">The message to log</param>
        /// <returns>The log message ready to be logged</returns>
        public object Format(LogFacility facility, LogLevel logLevel, string message)
        {
            // Returning the LogEntry instead of text lets a writer such as ConsoleLogWriter pick
            // the color and output stream from level and facility. Exception stays null in this
            // overload.
            return new LogEntry
            {
                Facility = facility,
                LogLevel = logLevel,
                Message = message
            };
        }

        /// <summary>
        /// Formats the log message
        /// </summary>
        /// <param name="facility">Log-Facility</param>
        /// <param name="logLevel">Log-Level</param>
        /// <param name="message">The message to log</param>
        /// <param name="ex">Add to message. 'exception'</param>
        /// <returns>The log message ready to be logged</returns>
        public object Format(LogFacility facility, LogLevel logLevel, string message, Exception ex)
        {
            // Since the result is not a string, LogEntry.ToString must not be handed this
            // formatter, because its string cast would fail.
            return new LogEntry
            {
                Facility = facility,
                LogLevel = logLevel,
                Message = message,
                Exception = ex
            };
        }

        #endregion
    }
}
