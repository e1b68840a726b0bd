/*
 * Declares the whole ILogger<T> surface as abstract members and leaves every one to a derived
 * class. There are five levels (debug, info, warn, error, fatal). Each level has an enabled flag
 * and two format writers, one of which also takes an exception. T only selects which ILogger<T> is
 * implemented, and nothing here reads it.
 */
using System;

namespace Belnevo.Infrastructure.Diagnostics.Logging
{
    /// <summary>
    /// Base for logger implementations of a target type.
    /// </summary>
    /// <typeparam name="T">Target type for which logs are created.</typeparam>
    public abstract class BaseLogger<T> : ILogger<T>
    {
        public abstract bool IsDebugEnabled { get; }

        public abstract bool IsErrorEnabled { get; }

        public abstract bool IsFatalEnabled { get; }

        public abstract bool IsInfoEnabled { get; }

        public abstract bool IsWarnEnabled { get; }

        public abstract void Debug(string format, params object[] args);

        /// <summary>
        /// The exception comes before the format so that it is a separate parameter and is never
        /// captured into the params array.
        /// </summary>
        public abstract void Debug(Exception exception, string format, params object[] args);

        public abstract void Error(string format, params object[] args);

        public abstract void Error(Exception exception, string format, params object[] args);

        public abstract void Fatal(string format, params object[] args);

        public abstract void Fatal(Exception exception, string format, params object[] args);

        public abstract void Info(string format, params object[] args);

        public abstract void Info(Exception exception, string format, params object[] args);

        public abstract void Warn(string format, params object[] args);

        public abstract void Warn(Exception exception, string format, params object[] args);
    }
}
