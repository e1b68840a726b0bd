using Belnevo.Infrastructure.Diagnostics.Logging;
using log4net;
using System;

namespace Belnevo.Infrastructure.Diagnostics.Log4Net
{
    /// <summary>
    /// Belnevo Log4net based logger implementation.
    /// </summary>
    /// <typeparam name="T">Target type for which logs should be created.</typeparam>
    public class Log4netLogger<T> : BaseLogger<T>
    {
        /// <summary>
        /// All calls are forwarded here; the type argument T does not change which log4net logger
        /// is used, since that is chosen by the factory.
        /// </summary>
        private readonly ILog log4NetLogger;

        /// <summary>
        /// Constructs the logger instance.
        /// </summary>
        /// <param name="log4netLogger">Log4Net logger instance from log4net library.</param>
        public Log4netLogger(ILog log4netLogger)
        {
            log4NetLogger = log4netLogger;
        }

        /// <summary>
        /// Flag indicating if given logging level is enabled.
        /// </summary>
        public override bool IsDebugEnabled => log4NetLogger.IsDebugEnabled;

        /// <summary>
        /// Flag indicating if given logging level is enabled.
        /// </summary>
        public override bool IsErrorEnabled => log4NetLogger.IsErrorEnabled;

        /// <summary>
        /// Flag indicating if given logging level is enabled.
        /// </summary>
        public override bool IsFatalEnabled => log4NetLogger.IsFatalEnabled;

        /// <summary>
        /// Flag indicating if given logging level is enabled.
        /// </summary>
        public override bool IsInfoEnabled => log4NetLogger.IsInfoEnabled;

        /// <summary>
        /// Flag indicating if given logging level is enabled.
        /// </summary>
        public override bool IsWarnEnabled => log4NetLogger.IsWarnEnabled;

        /// <summary>
        /// Debug logging operation.
        /// </summary>
        /// <param name="format">Log content mesage format.</param>
        /// <param name="args">Optional message arguments.</param>
        public override void Debug(string format, params object[] args)
        {
            // The *Format calls let log4net skip formatting when the level is disabled.
            log4NetLogger.DebugFormat(format, args);
        }

        /// <summary>
        /// Debug logging operation.
        /// </summary>
        /// <param name="exception">Exception information to be logged.</param>
        /// <param name="format">Log content mesage format.</param>
        /// <param name="args">Optional message arguments.</param>
        public override void Debug(Exception exception, string format, params object[] args)
        {
            // String.Format runs before log4net checks the level, so the message is formatted even
            // when Debug is off; a format string that does not match the args throws
            // FormatException here, in the caller.
            log4NetLogger.Debug(String.Format(format, args), exception);
        }

        /// <summary>
        /// Error logging operation.
        /// </summary>
        /// <param name="format">Log content mesage format.</param>
        /// <param name="args">Optional message arguments.</param>
        public override void Error(string format, params object[] args)
        {
            log4NetLogger.ErrorFormat(format, args);
        }

        /// <summary>
        /// Error logging operation.
        /// </summary>
        /// <param name="exception">Exception information to be logged.</param>
        /// <param name="format">Log content mesage format.</param>
        /// <param name="args">Optional message arguments.</param>
        public override void Error(Exception exception, string format, params object[] args)
        {
            // Formatting happens eagerly, as in the other overloads that take an exception,
            // because log4net's exception overloads accept only a finished message.
            log4NetLogger.Error(String.Format(format, args), exception);
        }

        /// <summary>
        /// Fatal logging operation.
        /// </summary>
        /// <param name="format">Log content mesage format.</param>
        /// <param name="args">Optional message arguments.</param>
        public override void Fatal(string format, params object[] args)
        {
            log4NetLogger.FatalFormat(format, args);
        }

        /// <summary>
        /// Fatal logging operation.
        /// </summary>
        /// <param name="exception">Exception information to be logged.</param>
        /// <param name="format">Log content mesage format.</param>
        /// <param name="args">Optional message arguments.</param>
        public override void Fatal(Exception exception, string format, params object[] args)
        {
            // A null format throws ArgumentNullException from String.Format before log4net sees
            // the call.
            log4NetLogger.Fatal(String.Format(format, args), exception);
        }

        /// <summary>
        /// Info logging operation.
        /// </summary>
        /// <param name="format">Log content mesage format.</param>
        /// <param name="args">Optional message arguments.</param>
        public override void Info(string format, params object[] args)
        {
            log4NetLogger.InfoFormat(format, args);
        }

        /// <summary>
        /// Info logging operation.
        /// </summary>
        /// <param name="exception">Exception information to be logged.</param>
        /// <param name="format">Log content mesage format.</param>
        /// <param name="args">Optional message arguments.</param>
        public override void Info(Exception exception, string format, params object[] args)
        {
            // The exception is passed separately so the layout renders its stack trace after the
            // message.
            log4NetLogger.Info(String.Format(format, args), exception);
        }

        /// <summary>
        /// Warning logging operation.
        /// </summary>
        /// <param name="format">Log content mesage format.</param>
        /// <param name="args">Optional message arguments.</param>
        public override void Warn(string format, params object[] args)
        {
            log4NetLogger.WarnFormat(format, args);
        }

        /// <summary>
        /// Warning logging operation.
        /// </summary>
        /// <param name="exception">Exception information to be logged.</param>
        /// <param name="format">Log content mesage format.</param>
        /// <param name="args">Optional message arguments.</param>
        public override void Warn(Exception exception, string format, params object[] args)
        {
            // Same eager formatting as the other overloads that take an exception; keep the
            // guarded and unguarded paths in mind when changing either.
            log4NetLogger.Warn(String.Format(format, args), exception);
        }
    }

    /// <summary>
    /// Belnevo Log4net based logger implementation.
    /// </summary>
    public class Log4netLogger : ILogger
    {
        /// <summary>
        /// Non-generic counterpart returned by Create(string); its members mirror
        /// Log4netLogger&lt;T&gt; one for one.
        /// </summary>
        private readonly ILog log4NetLogger;

        /// <summary>
        /// Constructs the logger instance.
        /// </summary>
        /// <param name="log4netLogger">Log4Net logger instance from log4net library.</param>
        public Log4netLogger(ILog log4netLogger)
        {
            log4NetLogger = log4netLogger;
        }

        /// <summary>
        /// Flag indicating if given logging level is enabled.
        /// </summary>
        public bool IsDebugEnabled => log4NetLogger.IsDebugEnabled;
        
        /// <summary>
        /// Flag indicating if given logging level is enabled.
        /// </summary>
        public bool IsErrorEnabled => log4NetLogger.IsErrorEnabled;

        /// <summary>
        /// Flag indicating if given logging level is enabled.
        /// </summary>
        public bool IsFatalEnabled => log4NetLogger.IsFatalEnabled;

        /// <summary>
        /// Flag indicating if given logging level is enabled.
        /// </summary>
        public bool IsInfoEnabled => log4NetLogger.IsInfoEnabled;
        
        /// <summary>
        /// Flag indicating if given logging level is enabled.
        /// </summary>
        public bool IsWarnEnabled => log4NetLogger.IsWarnEnabled;

        /// <summary>
        /// Debug logging operation.
        /// </summary>
        /// <param name="format">Log content mesage format.</param>
        /// <param name="args">Optional message arguments.</param>
        public void Debug(string format, params object[] args)
        {
            // Deferred formatting: log4net formats only if the Debug level is enabled.
            log4NetLogger.DebugFormat(format, args);
        }

        /// <summary>
        /// Debug logging operation.
        /// </summary>
        /// <param name="exception">Exception information to be logged.</param>
        /// <param name="format">Log content mesage format.</param>
        /// <param name="args">Optional message arguments.</param>
        public void Debug(Exception exception, string format, params object[] args)
        {
            // String.Format runs whatever the level, and throws on mismatched placeholders.
            log4NetLogger.Debug(String.Format(format, args), exception);
        }

        /// <summary>
        /// Error logging operation.
        /// </summary>
        /// <param name="format">Log content mesage format.</param>
        /// <param name="args">Optional message arguments.</param>
        public void Error(string format, params object[] args)
        {
            log4NetLogger.ErrorFormat(format, args);
        }

        /// <summary>
        /// Error logging operation.
        /// </summary>
        /// <param name="exception">Exception information to be logged.</param>
        /// <param name="format">Log content mesage format.</param>
        /// <param name="args">Optional message arguments.</param>
        public void Error(Exception exception, string format, params object[] args)
        {
            // The exception goes through as the second argument so appenders can render it
            // separately from the message.
            log4NetLogger.Error(String.Format(format, args), exception);
        }

        /// <summary>
        /// Fatal logging operation.
        /// </summary>
        /// <param name="format">Log content mesage format.</param>
        /// <param name="args">Optional message arguments.</param>
        public void Fatal(string format, params object[] args)
        {
            log4NetLogger.FatalFormat(format, args);
        }

        /// <summary>
        /// Fatal logging operation.
        /// </summary>
        /// <param name="exception">Exception information to be logged.</param>
        /// <param name="format">Log content mesage format.</param>
        /// <param name="args">Optional message arguments.</param>
        public void Fatal(Exception exception, string format, params object[] args)
        {
            // Formatted before the level check, unlike Fatal(string, object[]).
            log4NetLogger.Fatal(String.Format(format, args), exception);
        }

        /// <summary>
        /// Info logging operation.
        /// </summary>
        /// <param name="format">Log content mesage format.</param>
        /// <param name="args">Optional message arguments.</param>
        public void Info(string format, params object[] args)
        {
            log4NetLogger.InfoFormat(format, args);
        }

        /// <summary>
        /// Info logging operation.
        /// </summary>
        /// <param name="exception">Exception information to be logged.</param>
        /// <param name="format">Log content mesage format.</param>
        /// <param name="args">Optional message arguments.</param>
        public void Info(Exception exception, string format, params object[] args)
        {
            // Eagerly formatted; cost is paid even when Info is disabled.
            log4NetLogger.Info(String.Format(format, args), exception);
        }

        /// <summary>
        /// Warning logging operation.
        /// </summary>
        /// <param name="format">Log content mesage format.</param>
        /// <param name="args">Optional message arguments.</param>
        public void Warn(string format, params object[] args)
        {
            log4NetLogger.WarnFormat(format, args);
        }

        /// <summary>
        /// Warning logging operation.
        /// </summary>
        /// <param name="exception">Exception information to be logged.</param>
        /// <param name="format">Log content mesage format.</param>
        /// <param name="args">Optional message arguments.</param>
        public void Warn(Exception exception, string format, params object[] args)
        {
            // Eagerly formatted; a bad format throws FormatException to the caller rather than
            // being handled by log4net.
            log4NetLogger.Warn(String.Format(format, args), exception);
        }
    }
}
