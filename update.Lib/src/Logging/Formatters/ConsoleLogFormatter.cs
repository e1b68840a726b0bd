namespace update.Lib.Logging.Formatters
{
    /// <summary>
    /// Formats the lof entry for usage in a console.
    /// </summary>
    public class ConsoleLogFormatter : DefaultLogFormatter
    {
        /// <summary>
        /// Erstellt eine neue Instanz der Klasse.
        /// </summary>
        public ConsoleLogFormatter()
        {
            // These switch off the date, time, level, facility, user, process, thread and memory
            // fields that DefaultLogFormatter can add.
            LogDate = false;
            LogMillis = false;
            LogTicks = false;
            LogLevelFormat = LogEnumValueFormat.None;
            LogFacility = false;
            LogUser = false;
            LogProcessId = false;
            LogThreadId = false;
            LogMemory = false;
        }
    }
}
