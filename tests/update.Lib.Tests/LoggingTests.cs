using System;
using System.IO;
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
            settings.LoadXml("<Logging logLevel='Warning'><Writer type='update.Lib.Logging.Writers.FileLogWriter, update.Lib' name='file' filePath='" + file + "' closeOnIdleTimeout='0'/><Channel writerName='file'/></Logging>");
            var log = new Log();
            log.Create(settings.DocumentElement);

            var facilityLog = Log.CreateFacilityLog(new LogFacility("Tests"), log);
            facilityLog.Write(LogLevel.Error, "written");
            facilityLog.Write(LogLevel.Info, "skipped");
            Assert.False(facilityLog.IsLogged(LogLevel.Info));
            log.Close();

            var text = File.ReadAllText(file);
            File.Delete(file);
            Assert.Contains("Error", text);
            Assert.Contains("Tests", text);
            Assert.Contains("written", text);
            Assert.DoesNotContain("skipped", text);
        }
    }
}
