/*
 * Routes logging calls to the current log. Log.Current is read on every call rather than once, so
 * a change of the current log is picked up straight away.
 */
using System.Diagnostics.CodeAnalysis;
using update.Lib.Logging;
using update.Server.Web.Interfaces;

namespace update.Server.Web.Wrappers
{
   [ExcludeFromCodeCoverage]
   class LogExtensionsWrapper : ILogExtensions
   {
      public ILog Current
      {
         get { return Log.Current; }
      } // Current

      public void Error(LogFacility facility, string message)
      {
         LogExtensions.Error(Log.Current, facility, message);
      } // Error

      public void Debug(LogFacility facility, string message)
      {
         LogExtensions.Debug(Log.Current, facility, message);
      } // Debug

      public bool IsLogged(LogFacility facility, LogLevel logLevel)
      {
         return Log.Current.IsLogged(facility, logLevel);
      } // IsLogged

      /// <summary>
      /// Asks the current log whether this message object would be logged.
      /// </summary>
      public bool IsLogged(object message)
      {
         return Log.Current.IsLogged(message);
      } // IsLogged
   } // class LogExtensionsWrapper
} // namespace update.Server.Web.Wrappers
