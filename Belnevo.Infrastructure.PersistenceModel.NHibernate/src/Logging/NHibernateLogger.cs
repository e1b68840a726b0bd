/*
 * Adapts NHibernate's IInternalLogger calls onto one wrapped ILogger and keeps no other state. The
 * level flags are read straight from that logger. Plain-message calls become a "{0}" format with
 * the message as its only argument. The *Format calls hand their format and arguments over
 * unchanged.
 */
using System;
using Belnevo.Infrastructure.Diagnostics.Logging;
using global::NHibernate;

namespace Belnevo.Infrastructure.PersistenceModel.NHibernate.Logging
{
    /// <summary>
    /// Routes NHibernate's internal logging into a Belnevo <see cref="ILogger"/>.
    /// Messages are passed as arguments, so braces in SQL text are not read as format items.
    /// </summary>
    public class NHibernateLogger : IInternalLogger
    {
        /// <summary>
        /// Every call goes to this one logger, and nothing checks it for null, so a null here fails
        /// on the first call.
        /// </summary>
        private readonly ILogger logger;

        public NHibernateLogger(ILogger logger)
        {
            this.logger = logger;
        }

        public bool IsErrorEnabled => logger.IsErrorEnabled;

        public bool IsFatalEnabled => logger.IsFatalEnabled;

        public bool IsDebugEnabled => logger.IsDebugEnabled;

        public bool IsInfoEnabled => logger.IsInfoEnabled;

        public bool IsWarnEnabled => logger.IsWarnEnabled;

        public void Error(object message) => logger.Error("{0}", message);

        /// <summary>
        /// NHibernate passes the message before the exception while ILogger takes the exception
        /// first, so the order is swapped here.
        /// </summary>
        public void Error(object message, Exception exception) => logger.Error(exception, "{0}", message);

        /// <summary>
        /// This format comes from NHibernate itself and is forwarded as a real format, so its
        /// braces are read as format items.
        /// </summary>
        public void ErrorFormat(string format, params object[] args) => logger.Error(format, args);

        public void Fatal(object message) => logger.Fatal("{0}", message);

        public void Fatal(object message, Exception exception) => logger.Fatal(exception, "{0}", message);

        public void Debug(object message) => logger.Debug("{0}", message);

        public void Debug(object message, Exception exception) => logger.Debug(exception, "{0}", message);

        public void DebugFormat(string format, params object[] args) => logger.Debug(format, args);

        public void Info(object message) => logger.Info("{0}", message);

        public void Info(object message, Exception exception) => logger.Info(exception, "{0}", message);

        public void InfoFormat(string format, params object[] args) => logger.Info(format, args);

        public void Warn(object message) => logger.Warn("{0}", message);

        public void Warn(object message, Exception exception) => logger.Warn(exception, "{0}", message);

        public void WarnFormat(string format, params object[] args) => logger.Warn(format, args);
    }
}
