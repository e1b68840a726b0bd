using System;
using System.IO;
using System.Linq;
using log4net;
using log4net.Repository;
using log4net.Config;
using Belnevo.Infrastructure.Diagnostics.Logging;

namespace Belnevo.Infrastructure.Diagnostics.Log4Net
{
    /// <summary>
    /// Log4net implementation of a custom Belnevo logger.
    /// </summary>
    public class Log4netLoggerFactory : ILoggerFactory
    {
        /// <summary>
        /// Set only by InitializeLoggingFactory; while null or empty, both Create overloads use the
        /// default log4net repository.
        /// </summary>
        private string factoryName;

        /// <summary>
        /// Create a generic logger for given class type.
        /// </summary>
        /// <param name="type">Class type for which information should be logged.</param>
        /// <returns>System logger used for logging operations.</returns>
        public ILogger Create(Type type)
        {
            // Builds Log4netLogger<T> at runtime so that the generic logger's type argument is the
            // requested type, e.g. Create(typeof(OrderService)) yields
            // Log4netLogger<OrderService>.
            Type genericLoggerType = typeof(Log4netLogger<>).MakeGenericType(new Type[] { type });

            ILog log4netLogger = null;
            if (!String.IsNullOrEmpty(factoryName))
            {
                // A named repository must already exist, so InitializeLoggingFactory has to run
                // before any Create call that uses a factory name.
                log4netLogger = LogManager.GetLogger(factoryName, type);
            }
            else
            {
                log4netLogger = LogManager.GetLogger(type);
            }
                        
            // The constructor taking ILog is public, so Activator can find it from the single
            // argument.
            return (ILogger)Activator.CreateInstance(genericLoggerType, new object[] { log4netLogger });
        }

        /// <summary>
        /// Create a logger of given name.
        /// </summary>
        /// <param name="name">Name for which logs should be created.</param>
        /// <returns>System logger used for logging operations.</returns>
        public ILogger Create(string name)
        {
            if(!String.IsNullOrEmpty(factoryName))
            {
                // Unlike the typed overload, this returns the non-generic logger.
                return new Log4netLogger(LogManager.GetLogger(factoryName, name));
            }

            return new Log4netLogger(LogManager.GetLogger(name));
        }

        /// <summary>
        /// Log4net initialization part. Method tells how to configure log4net library.
        /// </summary>
        /// <param name="configFilename">Log4net configuration file name (including extesion).
        /// Full and relative paths are supported, the relative path root catalog is main application directory (where .exe located).</param>
        /// <param name="factoryName">Factory name to be used when initializing Log4Net.</param>
        /// <returns>True when method invoked successfully!</returns>
        public bool InitializeLoggingFactory(string configFilename, string factoryName)
        {
            // Stored before the file check, so a failed call still changes the repository that
            // later Create calls use.
            this.factoryName = factoryName;

            if(!Path.IsPathRooted(configFilename))
            {
                // Relative names resolve against the application base directory, not the current
                // working directory, e.g. "log4net.config" becomes BaseDirectory plus
                // "log4net.config".
                configFilename = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, configFilename);
            }

            FileInfo log4netConfigFileInfo = new FileInfo(configFilename);

            if (!log4netConfigFileInfo.Exists)
            {
                throw new InvalidSystemConfigurationException(String.Format("Could not configure log4net component. Given file {0} not exists.", configFilename));
            }

            if (!String.IsNullOrEmpty(this.factoryName))
            {
                // A repository that already exists is left as it is, so a second call with the
                // same name does not reload or re-watch the file.
                if (LogManager.GetAllRepositories().FirstOrDefault(repo => repo.Name == this.factoryName) == null)
                {
                    ILoggerRepository repository = LogManager.CreateRepository(this.factoryName);
                    // ConfigureAndWatch rereads the file when it changes, so level edits take
                    // effect without a restart.
                    XmlConfigurator.ConfigureAndWatch(repository, log4netConfigFileInfo);
                }
            }
            else
            {
                XmlConfigurator.ConfigureAndWatch(log4netConfigFileInfo);
            }            

            // Failures surface as exceptions; this method never returns false.
            return true;
        }
    }
}
