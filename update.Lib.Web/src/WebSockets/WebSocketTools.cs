/*
 * Routes Fleck's internal logging into the library log under the WebSockets facility, translating
 * Fleck's levels; InitLogging installs the hook and lets Debug-level output through.
 */
using System;
using Fleck;
using update.Lib.Logging;
using FleckLogLevel = Fleck.LogLevel;
using LogLevel = update.Lib.Logging.LogLevel;

namespace update.Lib.Web.WebSockets
{
  public static class WebSocketTools
  {
    public static void InitLogging()
    {
      FleckLog.LogAction = OnFleckLog;
      FleckLog.Level     = FleckLogLevel.Debug;
    }

    private static void OnFleckLog( FleckLogLevel fleckLogLevel, string message, Exception error )
    {
      // Fleck Debug and any unlisted level stay at Trace; Info drops to Debug, while Warn and
      // Error keep their severity.
      var level = LogLevel.Trace;

      switch ( fleckLogLevel )
      {
        case FleckLogLevel.Info:

          level = LogLevel.Debug;
          break;

        case FleckLogLevel.Warn:

          level = LogLevel.Warning;
          break;

        case FleckLogLevel.Error:

          level = LogLevel.Error;
          break;
      }

      Log.Current.Write( LogFacilities.WebSockets, level, message, error );
    }
  }
}
