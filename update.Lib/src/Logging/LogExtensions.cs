/*
 * Extension methods on ILog that take an explicit LogFacility and map each of eight severity
 * levels onto ILog.Write. There are three families: plain messages, messages with an exception,
 * and template-plus-arguments variants that all route through WriteFormat. IsLogged asks the log
 * whether a facility is enabled when the log supports that query.
 */
using System;
using System.Globalization;
using update.Lib.Contracts.Annotations;

namespace update.Lib.Logging
{
    public static class LogExtensions
    {
        /// <summary>
        /// Passes the message through unchanged, so braces in it are never treated as placeholders.
        /// </summary>
        public static void Emergency(this ILog log, LogFacility facility, string message)
        {
            log.Write(facility, LogLevel.Emergency, message);
        }

        public static void Alert(this ILog log, LogFacility facility, string message)
        {
            log.Write(facility, LogLevel.Alert, message);
        }

        public static void Critical(this ILog log, LogFacility facility, string message)
        {
            log.Write(facility, LogLevel.Critical, message);
        }

        public static void Error(this ILog log, LogFacility facility, string message)
        {
            log.Write(facility, LogLevel.Error, message);
        }

        public static void Warning(this ILog log, LogFacility facility, string message)
        {
            log.Write(facility, LogLevel.Warning, message);
        }

        public static void Notice(this ILog log, LogFacility facility, string message)
        {
            log.Write(facility, LogLevel.Notice, message);
        }

        public static void Info(this ILog log, LogFacility facility, string message)
        {
            log.Write(facility, LogLevel.Info, message);
        }

        public static void Debug(this ILog log, LogFacility facility, string message)
        {
            log.Write(facility, LogLevel.Debug, message);
        }

        /// <summary>
        /// Keeps the exception as a separate argument to Write rather than folding it into the
        /// message text.
        /// </summary>
        public static void Emergency(this ILog log, LogFacility facility, string message, Exception ex)
        {
            log.Write(facility, LogLevel.Emergency, message, ex);
        }

        public static void Alert(this ILog log, LogFacility facility, string message, Exception ex)
        {
            log.Write(facility, LogLevel.Alert, message, ex);
        }

        public static void Critical(this ILog log, LogFacility facility, string message, Exception ex)
        {
            log.Write(facility, LogLevel.Critical, message, ex);
        }

        public static void Error(this ILog log, LogFacility facility, string message, Exception ex)
        {
            log.Write(facility, LogLevel.Error, message, ex);
        }

        public static void Warning(this ILog log, LogFacility facility, string message, Exception ex)
        {
            log.Write(facility, LogLevel.Warning, message, ex);
        }

        public static void Notice(this ILog log, LogFacility facility, string message, Exception ex)
        {
            log.Write(facility, LogLevel.Notice, message, ex);
        }

        public static void Info(this ILog log, LogFacility facility, string message, Exception ex)
        {
            log.Write(facility, LogLevel.Info, message, ex);
        }

        public static void Debug(this ILog log, LogFacility facility, string message, Exception ex)
        {
            log.Write(facility, LogLevel.Debug, message, ex);
        }


        /// <summary>
        /// Unlike FacilityLogExtensions, this always calls string.Format, even when args is empty;
        /// a null format or null args array makes string.Format throw ArgumentNullException, and
        /// stray braces throw FormatException.
        /// </summary>
        [StringFormatMethod("format")]
        public static void WriteFormat(this ILog log, LogFacility facility, LogLevel level, string format, params object[] args)
        {
            // InvariantCulture fixes number and date rendering, so WriteFormat(f, level, "{0}",
            // 1.5) yields "1.5" on every machine.
            log.Write(facility, level, string.Format(CultureInfo.InvariantCulture, format, args));
        }

        /// <summary>
        /// Each *Format method only fixes the level and delegates to WriteFormat, so any change to
        /// formatting belongs there.
        /// </summary>
        [StringFormatMethod("format")]
        public static void EmergencyFormat(this ILog log, LogFacility facility, string format, params object[] args)
        {
            WriteFormat(log, facility, LogLevel.Emergency, format, args);
        }

        [StringFormatMethod("format")]
        public static void AlertFormat(this ILog log, LogFacility facility, string format, params object[] args)
        {
            WriteFormat(log, facility, LogLevel.Alert, format, args);
        }

        [StringFormatMethod("format")]
        public static void CriticalFormat(this ILog log, LogFacility facility, string format, params object[] args)
        {
            WriteFormat(log, facility, LogLevel.Critical, format, args);
        }

        [StringFormatMethod("format")]
        public static void ErrorFormat(this ILog log, LogFacility facility, string format, params object[] args)
        {
            WriteFormat(log, facility, LogLevel.Error, format, args);
        }

        /// <summary>
        /// The string is formatted before Write runs, so the work is done even if the facility or
        /// level is filtered out.
        /// </summary>
        [StringFormatMethod("format")]
        public static void WarningFormat(this ILog log, LogFacility facility, string format, params object[] args)
        {
            WriteFormat(log, facility, LogLevel.Warning, format, args);
        }

        [StringFormatMethod("format")]
        public static void NoticeFormat(this ILog log, LogFacility facility, string format, params object[] args)
        {
            WriteFormat(log, facility, LogLevel.Notice, format, args);
        }

        [StringFormatMethod("format")]
        public static void InfoFormat(this ILog log, LogFacility facility, string format, params object[] args)
        {
            WriteFormat(log, facility, LogLevel.Info, format, args);
        }

        /// <summary>
        /// No IsLogged check happens here; callers wanting to avoid costly arguments must check
        /// first.
        /// </summary>
        [StringFormatMethod("format")]
        public static void DebugFormat(this ILog log, LogFacility facility, string format, params object[] args)
        {
            WriteFormat(log, facility, LogLevel.Debug, format, args);
        }

        /// <summary>
        /// Whether the facility's informational messages are written; a log that can't tell logs everything.
        /// </summary>
        public static bool IsLogged(this ILog log, LogFacility facility)
        {
            // The as cast yields null for logs that do not implement IIsLogged, which selects the
            // unconditional true branch.
            var isLogged = log as IIsLogged;
            // Only the Info level is queried, so a true result says nothing about whether Debug
            // messages for the facility are written.
            return isLogged == null || isLogged.IsLogged(facility, LogLevel.Info);
        }
    }
}
