using System;

namespace update.Crm.Contracts.Services
{
    /// <summary>
    /// Specific logger contract for the Lyris system. This is a thin wrapper mostly to ease testing etc
    /// </summary>
    public interface ILyrisLogger
    {
        /// <summary>
        /// Logs a warning with an exception
        /// </summary>
        void Warning(string message, Exception exception);

        /// <summary>
        /// Logs a warning
        /// </summary>
        void Warning(string message);

        /// <summary>
        /// Logs debug information
        /// </summary>
        void Debug(string message);
    }
}
