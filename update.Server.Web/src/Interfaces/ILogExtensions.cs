/*
 * Gives access to the current log and writes error and debug messages per facility.
 */
using update.Lib.Logging;

namespace update.Server.Web.Interfaces
{
    interface ILogExtensions : IIsLogged
    {
        ILog Current { get; }

        void Error(LogFacility facility, string message);
        void Debug(LogFacility facility, string message);
    }
}
