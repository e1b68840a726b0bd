/*
 * Drives the logging library from an XML configuration. A FileLogWriter is bound to a channel,
 * Log.Create reads those settings, and a facility log writes through it. One test checks that the
 * configured level filters messages; the other checks that size-based rolling keeps one compressed
 * backup per roll. Log.Close runs before the files are read, so the writer has finished with them.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using update.Lib.Logging;
using Xunit;

namespace update.Lib.Tests
{
    public class LoggingTests
    {
        [Fact]
        public void FacilityLogWritesItsLevelAndSkipsLowerLevels()
        {
            var file = Path.Combine(Path.GetTempPath(), "update.Lib.Tests." + Guid.NewGuid().ToString("N") + ".log");
            var settings = new XmlDocument();
            // With the level set to Warning, the Error message below is expected in the file and
            // the Info message is not.
            settings.LoadXml("<Logging logLevel='Warning'><Writer type='update.Lib.Logging.Writers.FileLogWriter, update.Lib' name='file' filePath='" + file + "' closeOnIdleTimeout='0'/><Channel writerName='file'/></Logging>");
            var log = new Log();
            log.Create(settings.DocumentElement);

            var facilityLog = Log.CreateFacilityLog(new LogFacility("Tests"), log);
            facilityLog.Write(LogLevel.Error, "written");
            facilityLog.Write(LogLevel.Info, "skipped");
            // IsLogged answers from the configured level without writing anything, so it is false
            // for Info here.
            Assert.False(facilityLog.IsLogged(LogLevel.Info));
            log.Close();

            var text = File.ReadAllText(file);
            // The file is deleted before the assertions, so a failing assertion still leaves no
            // temp file behind.
            File.Delete(file);
            Assert.Contains("Error", text);
            Assert.Contains("Tests", text);
            Assert.Contains("written", text);
            Assert.DoesNotContain("skipped", text);
        }

        [Fact]
        public void EachSizeRollKeepsItsOwnCompressedBackup()
        {
            var folder = Path.Combine(Path.GetTempPath(), "update.Lib.Tests." + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            var settings = new XmlDocument();
            // maxSizeKB='1' keeps the limit small enough that a hundred short lines pass it.
            settings.LoadXml("<Logging logLevel='Info'><Writer type='update.Lib.Logging.Writers.FileLogWriter, update.Lib' name='file' filePath='" + Path.Combine(folder, "app.log") + "' maxSizeKB='1' compressBackup='true' closeOnIdleTimeout='0'/><Channel writerName='file'/></Logging>");
            var log = new Log();
            log.Create(settings.DocumentElement);

            // The size is checked on every 100th write, so each hundred lines roll the file once.
            var facilityLog = Log.CreateFacilityLog(new LogFacility("Tests"), log);
            for (var i = 1; i <= 300; i++)
                facilityLog.Write(LogLevel.Info, "line " + i);
            log.Close();

            var backups = Directory.GetFiles(folder, "*.gz").Select(Path.GetFileName).OrderBy(name => name, StringComparer.Ordinal).ToArray();
            Directory.Delete(folder, true);
            // Three hundred writes with a check on every 100th give three rolls; the ordinal sort
            // puts "app-2" and "app-3" before "app.log" because '-' sorts below '.'.
            Assert.Equal(new[] { "app-2.log.gz", "app-3.log.gz", "app.log.gz" }, backups);
        }
    }
}
