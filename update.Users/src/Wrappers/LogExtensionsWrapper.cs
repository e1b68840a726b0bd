/*
 * Routes the ILogExtensions calls to the static log: every entry is written to Log.Current through
 * the LogExtensions helpers.
 */
using System;
using update.Lib.Logging;
using update.Lib.Logging.Formatters;
using update.Users.Interfaces;

namespace update.Users.Wrappers
{
	class LogExtensionsWrapper : ILogExtensions
	{
		public void Initialize()
		{
			Log.Initialize();
		}

		/// <summary>
		/// Opens a channel over the writer and registers it with the current log.
		/// </summary>
		public void RegisterChannel(ILogWriter writer, ILogFormatter formatter)
		{
			var channel = new LogChannel(writer, formatter);
			// The channel is opened first, with a null argument, so the log only ever receives a
			// channel that is already open.
			channel.Open(null);
			Log.Current.RegisterChannel(channel);
		}

		public void Info(LogFacility facility, string message)
		{
			LogExtensions.Info(Log.Current, facility, message);
		}

		public void Error(LogFacility facility, string message)
		{
			LogExtensions.Error(Log.Current, facility, message);
		}

		public void Debug(LogFacility facility, string message, Exception exception)
		{
			LogExtensions.Debug(Log.Current, facility, message, exception);
		}
	}
}
