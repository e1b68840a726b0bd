using System;

namespace Belnevo.Infrastructure.Diagnostics.Logging
{
    /// <summary>
    /// Creates loggers once the logging system is initialized.
    /// </summary>
    public interface ILoggerFactory
    {
        ILogger Create(Type type);

        ILogger Create(string name);

        bool InitializeLoggingFactory(string configFilename, string factoryName);
    }
}
