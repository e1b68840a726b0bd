using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;

namespace update.Server.Web.Tests
{
    /// <summary>
    /// One web program for the jobs of a started program: web/'s plug-ins, an optional plug-in that fails to load,
    /// the session probe and one update of 256 bytes.
    /// </summary>
    public sealed class StartedWebProgram : IDisposable
    {
        public StartedWebProgram()
        {
            Program = new WebProgram(
                "<PlugIn type='No.Such.PlugIn, No.Such.Assembly' required='false'/>" +
                "<PlugIn type='update.Server.Web.Tests.SessionProbePlugIn, update.Server.Web.Tests'/>",
                "<Update product='Launcher' version='2.0.0.0' url='updates/launcher.bin'/>");
            System.IO.Directory.CreateDirectory(Program.Folder + "/updates");
            System.IO.File.WriteAllBytes(Program.Folder + "/updates/launcher.bin", Enumerable.Range(0, 256).Select(i => (byte)i).ToArray());
        }

        public WebProgram Program { get; }

        public void Dispose() => Program.Dispose();
    }

    public class WebProgramTests : IClassFixture<StartedWebProgram>
    {
        private readonly WebProgram _web;

        public WebProgramTests(StartedWebProgram started)
        {
            _web = started.Program;
            Assert.True(_web.Address != null, _web.Error);
        }

        [WebFact]
        public void StartLoadsEachPlugInOfTheSettingsAndLogsTheOneThatFails()
        {
            Assert.StartsWith("http://127.0.0.1:", _web.Address);
            var log = _web.Log;
            foreach (var plugIn in new[] { "update.Lib.Services.PlugIn", "update.Web.Base.Channels.PlugIn", "update.Server.Web.PlugIn", "update.Server.Web.Tests.SessionProbePlugIn" })
            {
                Assert.Contains("Loading plug in '" + plugIn, log);
            }
            Assert.Contains("No.Such.PlugIn, No.Such.Assembly", log);
        }

        [WebFact]
        public void RequiredPlugInThatFailsStopsTheStartWithItsError()
        {
            using (var failed = new WebProgram("<PlugIn type='No.Such.PlugIn, update.Server.Web'/>"))
            {
                Assert.Null(failed.Address);
                Assert.NotEqual(0, failed.ExitCode);
                Assert.Contains("No.Such.PlugIn", failed.Error);
            }
        }

        [WebFact]
        public void GetChannelsAnswersWithTheChannelsOfTheLoadedPlugIns()
        {
            var response = _web.Curl("api/types/get-channels", "-d", "");
            Assert.Contains("200 OK", response);
            foreach (var channel in new[] { "TypesChannel", "ThemeChannel", "AutoUpdateChannel", "JobsChannel", "JobManagerChannel", "SettingsChannel", "SessionProbeChannel" })
            {
                Assert.Contains("\"" + channel + "\"", response);
            }
        }

        [WebFact]
        public void ServerChannelsAnswerAndTheDownloadPageServesTheUpdateByRanges()
        {
            // The CRM web application (update.Web) lets only logged-in users call channels that don't allow anonymous access.
            _web.Curl("api/authentication/login", "-H", "Content-Type: application/json", "-d", "[{\"UserName\":\"SU\",\"Password\":\"crm\"}]", "-c", "server.cookies");
            // The jobs that web/settings.xml schedules are listed.
            Assert.Contains("\r\n\r\n{\"jobs\":[", _web.Curl("api/jobs/get-job-list", "-d", "", "-b", "server.cookies"));
            Assert.Contains("\r\n\r\n[", _web.Curl("api/job-manager/get-jobs", "-d", "", "-b", "server.cookies"));
            var updates = _web.Curl("api/auto-update/get-updates", "-H", "Content-Type: application/json", "-b", "server.cookies",
                "-d", "[[{\"Product\":\"Launcher\",\"VersionString\":\"1.0.0.0\"},{\"Product\":\"Launcher\",\"VersionString\":\"2.0.0.0\"}]]");
            var urls = Regex.Matches(updates, "~/(crm/AutoUpdateDownload.aspx[^\"]*)");
            Assert.Single(urls);
            var url = urls[0].Groups[1].Value;
            Assert.Equal("crm/AutoUpdateDownload.aspx?product=Launcher&version=2.0.0.0", url);

            var part = _web.Curl(url, "-r", "10-19", "-b", "server.cookies");
            Assert.Contains("206", part.Split('\n')[0]);
            Assert.EndsWith("\r\n\r\n" + new string(Enumerable.Range(10, 10).Select(i => (char)i).ToArray()), part);
            Assert.Contains("404", _web.Curl("crm/AutoUpdateDownload.aspx?product=Launcher&version=3.0.0.0", "-b", "server.cookies").Split('\n')[0]);
            // Updates are for logged-in users only.
            Assert.Contains("403", _web.Curl(url).Split('\n')[0]);
        }

        [WebFact]
        public void MetadataOfEachServerChannelIsReturned()
        {
            foreach (var channel in new[] { "AutoUpdateChannel", "JobsChannel", "JobManagerChannel", "SettingsChannel" })
            {
                Assert.Contains("{\"name\":\"" + channel + "\"", _web.Curl("api/types/get-channel-metadata", "-d", "channelName=" + channel));
            }
        }

        [WebFact]
        public void TenDownloadsInARowOfAnUpdateAtAnHttpUrlAllCompleteAndARangeIsPartial()
        {
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            var port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            using (var http = new HttpListener())
            {
                http.Prefixes.Add("http://127.0.0.1:" + port + "/");
                http.Start();
                Task.Run(() =>
                {
                    while (http.IsListening)
                    {
                        var response = http.GetContext().Response;
                        response.ContentLength64 = 100000;
                        response.OutputStream.Write(new byte[100000], 0, 100000);
                        response.Close();
                    }
                });
                using (var web = new WebProgram("", "<Update product='Remote' version='1.0.0.0' url='http://127.0.0.1:" + port + "/remote.bin'/>"))
                {
                    web.Curl("api/authentication/login", "-H", "Content-Type: application/json", "-d", "[{\"UserName\":\"SU\",\"Password\":\"crm\"}]", "-c", "remote.cookies");
                    for (var i = 0; i < 10; i++)
                    {
                        Assert.Equal("200 100000", web.Curl("crm/AutoUpdateDownload.aspx?product=Remote&version=1.0.0.0", "-b", "remote.cookies", "--max-time", "20", "-o", "/dev/null", "-w", "%{http_code} %{size_download}"));
                    }
                    // A range of it is answered as that part.
                    Assert.Equal("206 10", web.Curl("crm/AutoUpdateDownload.aspx?product=Remote&version=1.0.0.0", "-b", "remote.cookies", "-r", "10-19", "-o", "/dev/null", "-w", "%{http_code} %{size_download}"));
                }
            }
        }

        [WebFact]
        public void SameSessionCookieSeesTheSameSessionAndANewCookieANewOne()
        {
            var first = _web.Curl("api/session-probe/get-session", "-d", "", "-c", "one.cookies", "-b", "one.cookies");
            var again = _web.Curl("api/session-probe/get-session", "-d", "", "-c", "one.cookies", "-b", "one.cookies");
            var other = _web.Curl("api/session-probe/get-session", "-d", "", "-c", "two.cookies", "-b", "two.cookies");
            var session = Regex.Match(first, "\"([0-9A-F]+)#1\"").Groups[1].Value;
            Assert.NotEmpty(session);
            Assert.Contains("\"" + session + "#2\"", again);
            Assert.Matches("\"[0-9A-F]+#1\"", other);
            Assert.DoesNotContain(session, other);
        }
    }
}
