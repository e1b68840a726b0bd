/*
 * Carries the level and message of one log write to event handlers.
 */
using System;

namespace update.Lib.Logging
{
    public class LogFacilityWriteEventArgs : EventArgs
    {
        public LogLevel LogLevel { get; set; }

        public object Message { get; set; }
    }
}
