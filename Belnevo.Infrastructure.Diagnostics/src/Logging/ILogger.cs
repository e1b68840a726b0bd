using System;

namespace Belnevo.Infrastructure.Diagnostics.Logging
{
    /// <summary>
    /// Logging facade used by all components.
    /// </summary>
    public interface ILogger
    {
        bool IsDebugEnabled { get; }

        bool IsErrorEnabled { get; }

        bool IsFatalEnabled { get; }

        bool IsInfoEnabled { get; }

        bool IsWarnEnabled { get; }

        void Debug(string format, params object[] args);

        void Debug(Exception exception, string format, params object[] args);

        void Error(string format, params object[] args);

        void Error(Exception exception, string format, params object[] args);

        void Fatal(string format, params object[] args);

        void Fatal(Exception exception, string format, params object[] args);

        void Info(string format, params object[] args);

        void Info(Exception exception, string format, params object[] args);

        void Warn(string format, params object[] args);

        void Warn(Exception exception, string format, params object[] args);
    }

    /// <summary>
    /// Logger for the given target type.
    /// </summary>
    /// <typeparam name="T">Target type for which logs are created.</typeparam>
    public interface ILogger<T> : ILogger
    {
    }
}
