/*
 * Writes Lyris plug-in log entries to Log.Current under one shared facility named after the
 * plug-in, at Debug or Warning level; every public method forwards to Write.
 */
using update.Crm.Contracts.Services;
using update.Lib.Contracts;
using update.Lib.Logging;
using System;

namespace update.PlugIns.Lyris.SyncMiddleware.Consumer.Services
{
    [Export(typeof(ILyrisLogger), Scope = "update/Application/CrmBase")]
    internal sealed class SyncMiddlewareLogger : ILyrisLogger
    {
        /// <summary>
        /// Static, so every instance writes under the same facility.
        /// </summary>
        private static readonly LogFacility Facility = new LogFacility("update.PlugIns.Lyris.SyncMiddleware.Consumer");

        public void Debug(string message)
        {
            Write(LogLevel.Debug, message);
        }

        public void Warning(string message)
        {
            Write(LogLevel.Warning, message);
        }

        public void Warning(string message, Exception exception)
        {
            Write(LogLevel.Warning, message, exception);
        }

        private static void Write(LogLevel logLevel, string message, Exception exception = null)
        {
            // A null exception selects the overload without one, so Warning(message, null) logs
            // the same as Warning(message).
            if (exception == null)
            {
                Log.Current.Write(Facility, logLevel, message);
            }
            else
            {
                Log.Current.Write(Facility, logLevel, message, exception);
            }
        }
    }
}
