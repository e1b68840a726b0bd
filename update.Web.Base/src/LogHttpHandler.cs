using System;
using System.Web;
using update.Lib.Logging;

namespace update.Web.Base
{
	/// <summary>
	/// Receives log entries of the browser client at "api-log": the form or query values "level"
	/// (a log level name, Info when missing) and "message" are written to the client facility.
	/// </summary>
	public sealed class LogHttpHandler : IHttpHandler
	{
		public bool IsReusable
		{
			get { return true; }
		}

		public void ProcessRequest(HttpContext context)
		{
			var request = context.Request;
			var message = request.Params["message"];
			LogLevel level;
			if (!Enum.TryParse(request.Params["level"], true, out level))
				level = LogLevel.Info;
			if (!string.IsNullOrEmpty(message) && Log.Current.IsLogged(LogFacilities.Client, level))
				Log.Current.Write(LogFacilities.Client, level, message);
			context.Response.StatusCode = 204;
		}
	}
}
