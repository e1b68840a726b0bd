/*
 * Checks that the log4net-backed logger factory loads a configuration file into a named repository
 * and that its loggers format messages, filter by level and write exceptions. A missing
 * configuration file must be rejected with an exception.
 */
namespace Belnevo.Infrastructure.Tests
{
    using System;
    using System.IO;
    using Belnevo.Infrastructure.Diagnostics.Log4Net;
    using log4net;
    using Xunit;

    public class Log4NetTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "log4net-" + Guid.NewGuid().ToString("N"));

        public Log4NetTests() { Directory.CreateDirectory(dir); }

        public void Dispose() { Directory.Delete(dir, true); }

        [Fact]
        public void LoggerFromFactoryWritesToTheConfiguredFile()
        {
            var logFile = Path.Combine(dir, "app.log");
            var config = Path.Combine(dir, "log4net.config");
            // The file appender writes to logFile with the pattern "level logger message", and the
            // root level INFO drops Debug calls.
            File.WriteAllText(config, $@"<log4net>
  <appender name=""file"" type=""log4net.Appender.FileAppender"">
    <file value=""{logFile}"" />
    <layout type=""log4net.Layout.PatternLayout""><conversionPattern value=""%level %logger %message%newline"" /></layout>
  </appender>
  <root><level value=""INFO"" /><appender-ref ref=""file"" /></root>
</log4net>");
            // A unique repository name keeps this configuration apart from other repositories, and
            // the Shutdown below touches only this one.
            var repositoryName = "tests-" + Guid.NewGuid().ToString("N");
            var factory = new Log4netLoggerFactory();

            Assert.True(factory.InitializeLoggingFactory(config, repositoryName));
            var logger = factory.Create(typeof(Log4NetTests));
            // Placeholders are filled in the string.Format style, so the line reads "INFO
            // Belnevo.Infrastructure.Tests.Log4NetTests order 42 saved".
            logger.Info("order {0} saved", 42);
            logger.Debug("not written");
            logger.Error(new InvalidOperationException("boom"), "failed {0}", "twice");
            // Shutdown closes the appender, flushing the file and releasing it so that it can be
            // read and the directory deleted.
            LogManager.GetRepository(repositoryName).Shutdown();

            var text = File.ReadAllText(logFile);
            Assert.Contains("INFO " + typeof(Log4NetTests).FullName + " order 42 saved", text);
            Assert.Contains("ERROR " + typeof(Log4NetTests).FullName + " failed twice", text);
            // The exception text reaches the file even though the pattern has no exception token.
            Assert.Contains("boom", text);
            Assert.DoesNotContain("not written", text);
        }

        [Fact]
        public void MissingConfigurationFileIsRefused()
        {
            // A missing file throws rather than returning false.
            Assert.Throws<InvalidSystemConfigurationException>(
                () => new Log4netLoggerFactory().InitializeLoggingFactory(Path.Combine(dir, "none.config"), "missing"));
        }
    }
}
