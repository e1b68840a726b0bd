/*
 * Forwards the configuration assignment's messages to the current log, always under the default
 * facility, at the level named by the method called; nothing here filters or changes a message.
 */
using System;
using update.Crm.Contracts.Services;
using update.Lib.Contracts;
using update.Lib.Logging;

namespace update.Crm.Services
{
    /// <summary>
    /// Writes the configuration assignment's messages to the program's log, under the CRM's default facility.
    /// </summary>
    [Export(typeof(IConfigurationAssignmentLogger), Scope = "update/Application")]
    internal sealed class ConfigurationAssignmentLogger : IConfigurationAssignmentLogger
    {
        public void ExceptionWarning(string message, Exception exception)
        {
            // The exception goes to the log together with the message, at warning level.
            Log.Current.Warning(LogFacilities.Default, message, exception);
        }

        public void Warning(string message)
        {
            Log.Current.Warning(LogFacilities.Default, message);
        }

        public void Info(string message)
        {
            Log.Current.Info(LogFacilities.Default, message);
        }

        public void Debug(string message)
        {
            Log.Current.Debug(LogFacilities.Default, message);
        }
    }
}
