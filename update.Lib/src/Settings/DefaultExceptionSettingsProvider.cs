/*
 * Holds the stack-trace flag that GlobalSettings fills from the exception settings section.
 */
namespace update.Lib.Settings
{
    public class DefaultExceptionSettingsProvider : IExceptionSettingsProvider
    {
        public bool EnableStackTrace { get; set; }
    }
}
