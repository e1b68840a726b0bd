/*
 * Extension methods on IFacilityLog that turn each of eight severity levels into a Write call at
 * that level. Each level has two overloads: one builds the message from a template and arguments,
 * the other passes a message together with an exception. Templates are formatted with the
 * invariant culture, and only when arguments are actually supplied, so a plain message that
 * contains braces is written unchanged instead of going through string.Format.
 */
using System;
using System.Globalization;
using update.Lib.Contracts.Annotations;

namespace update.Lib.Logging
{
    public static class FacilityLogExtensions
    {
        /// <summary>
        /// Formatting is skipped when format is null, args is null or args is empty; for example,
        /// Emergency("disk {x} full") writes the text verbatim, while Emergency("{0} bytes free",
        /// 1.5) writes "1.5 bytes free" even under a culture with a decimal comma.
        /// </summary>
        [StringFormatMethod("format")]
        public static void Emergency(this IFacilityLog log, string format, params object[] args)
        {
            log.Write(LogLevel.Emergency,
                format == null || args == null || args.Length == 0
                    ? format
                    : string.Format(CultureInfo.InvariantCulture, format, args));
        }

        /// <summary>
        /// Calling Emergency(msg, ex) with an Exception-typed argument binds here rather than to
        /// the params overload, so the exception reaches Write as an exception instead of becoming
        /// a format argument.
        /// </summary>
        public static void Emergency(this IFacilityLog log, string message, Exception ex)
        {
            log.Write(LogLevel.Emergency, message, ex);
        }

        [StringFormatMethod("format")]
        public static void Alert(this IFacilityLog log, string format, params object[] args)
        {
            log.Write(LogLevel.Alert,
                format == null || args == null || args.Length == 0
                    ? format
                    : string.Format(CultureInfo.InvariantCulture, format, args));
        }

        public static void Alert(this IFacilityLog log, string message, Exception ex)
        {
            log.Write(LogLevel.Alert, message, ex);
        }

        /// <summary>
        /// Same null and empty-args rule as Emergency; a malformed template such as "{0" with a
        /// non-empty args array still throws FormatException from string.Format.
        /// </summary>
        [StringFormatMethod("format")]
        public static void Critical(this IFacilityLog log, string format, params object[] args)
        {
            log.Write(LogLevel.Critical,
                format == null || args == null || args.Length == 0
                    ? format
                    : string.Format(CultureInfo.InvariantCulture, format, args));
        }

        public static void Critical(this IFacilityLog log, string message, Exception ex)
        {
            log.Write(LogLevel.Critical, message, ex);
        }

        [StringFormatMethod("format")]
        public static void Error(this IFacilityLog log, string format, params object[] args)
        {
            log.Write(LogLevel.Error,
                format == null || args == null || args.Length == 0
                    ? format
                    : string.Format(CultureInfo.InvariantCulture, format, args));
        }

        /// <summary>
        /// The message is passed through unformatted, so braces in it are never interpreted.
        /// </summary>
        public static void Error(this IFacilityLog log, string message, Exception ex)
        {
            log.Write(LogLevel.Error, message, ex);
        }

        [StringFormatMethod("format")]
        public static void Warning(this IFacilityLog log, string format, params object[] args)
        {
            log.Write(LogLevel.Warning,
                format == null || args == null || args.Length == 0
                    ? format
                    : string.Format(CultureInfo.InvariantCulture, format, args));
        }

        public static void Warning(this IFacilityLog log, string message, Exception ex)
        {
            log.Write(LogLevel.Warning, message, ex);
        }

        [StringFormatMethod("format")]
        public static void Notice(this IFacilityLog log, string format, params object[] args)
        {
            log.Write(LogLevel.Notice,
                format == null || args == null || args.Length == 0
                    ? format
                    : string.Format(CultureInfo.InvariantCulture, format, args));
        }

        public static void Notice(this IFacilityLog log, string message, Exception ex)
        {
            log.Write(LogLevel.Notice, message, ex);
        }

        /// <summary>
        /// Output does not depend on the current thread culture, because InvariantCulture is passed
        /// explicitly.
        /// </summary>
        [StringFormatMethod("format")]
        public static void Info(this IFacilityLog log, string format, params object[] args)
        {
            log.Write(LogLevel.Info,
                format == null || args == null || args.Length == 0
                    ? format
                    : string.Format(CultureInfo.InvariantCulture, format, args));
        }

        public static void Info(this IFacilityLog log, string message, Exception ex)
        {
            log.Write(LogLevel.Info, message, ex);
        }

        /// <summary>
        /// Formatting happens before Write is called, so the string is built even when the log
        /// would discard Debug output.
        /// </summary>
        [StringFormatMethod("format")]
        public static void Debug(this IFacilityLog log, string format, params object[] args)
        {
            log.Write(LogLevel.Debug,
                format == null || args == null || args.Length == 0
                    ? format
                    : string.Format(CultureInfo.InvariantCulture, format, args));
        }

        public static void Debug(this IFacilityLog log, string message, Exception ex)
        {
            log.Write(LogLevel.Debug, message, ex);
        }
    }
}
