/*
 * Log calls of the users tool: set up the log, add a channel built from a writer and a formatter,
 * then write info, error or debug entries under a facility.
 */
using System;
using update.Lib.Logging;
using update.Lib.Logging.Formatters;

namespace update.Users.Interfaces
{
	interface ILogExtensions
	{
		void Initialize();
		void RegisterChannel(ILogWriter writer, ILogFormatter formatter);
		void Info(LogFacility facility, string message);
		void Error(LogFacility facility, string message);
		void Debug(LogFacility facility, string message, Exception exception);
	}
}
