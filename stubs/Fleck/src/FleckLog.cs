// Stand-in for the Fleck WebSocket server's logging hook, the one member update.Lib.Web uses (WebSocketTools
// points Fleck's log at the application log). No Fleck server runs in this build, so nothing writes to it.
namespace Fleck
{
	using System;

	public enum LogLevel
	{
		Debug,
		Info,
		Warn,
		Error
	}

	public static class FleckLog
	{
		public static LogLevel Level { get; set; }

		public static Action<LogLevel, string, Exception> LogAction { get; set; }
	}
}
