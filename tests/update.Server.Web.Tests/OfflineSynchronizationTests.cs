using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml;
using Xunit;

namespace update.Server.Web.Tests
{
    /// <summary>
    /// Two web programs as the README sets them up: one the offline server as web/offline.xml ships it, one its offline
    /// client (the shipped offline.xml with the role Client, SU's station 2 and the server's root as ServerUrl); neither
    /// runs the communication program mmco.exe, which is not part of the tree.
    /// </summary>
    public sealed class OfflinePair : IDisposable
    {
        public WebProgram Server { get; } = new WebProgram();

        public WebProgram Client { get; } = new WebProgram();

        public OfflinePair()
        {
            Edit(Server, root => Add(root, "RunCommunication", "false"));
            Edit(Client, root =>
            {
                root["ThisMachinesRole"].InnerText = "Client";
                Add(root, "TestingStationNumber", "2");
                Add(root, "RunCommunication", "false");
                Add(root["Client"] ?? Add(root, "Client", null), "ServerUrl", Server.Address.TrimEnd('/'));
            });
        }

        public void Dispose()
        {
            Client.Dispose();
            Server.Dispose();
        }

        private static void Edit(WebProgram web, Action<XmlElement> edit)
        {
            var settings = new XmlDocument();
            settings.Load(Path.Combine(web.Folder, "offline.xml"));
            edit(settings.DocumentElement);
            settings.Save(Path.Combine(web.Folder, "offline.xml"));
        }

        private static XmlElement Add(XmlElement parent, string name, string text)
        {
            var element = (XmlElement)parent.AppendChild(parent.OwnerDocument.CreateElement(name));
            element.InnerText = text ?? string.Empty;
            return element;
        }
    }

    public class OfflineSynchronizationTests : IClassFixture<OfflinePair>
    {
        private const string Json = "Content-Type: application/json";
        private readonly OfflinePair _pair;

        public OfflineSynchronizationTests(OfflinePair pair)
        {
            _pair = pair;
            Assert.True(pair.Server.Address != null, pair.Server.Error);
            Assert.True(pair.Client.Address != null, pair.Client.Error);
        }

        private string Server(params string[] path) => Path.Combine(_pair.Server.Folder, "App_Data", "offline", Path.Combine(path));

        private string Client(params string[] path) => Path.Combine(_pair.Client.Folder, "App_Data", "offline", Path.Combine(path));

        private static void Write(string file, string text)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, text);
        }

        /// <summary>The job's status in get-job's answer (its tasks' statuses follow it).</summary>
        private static string Status(string job) => Regex.Match(job, "\"status\":\"(\\w+)\"").Groups[1].Value;

        /// <summary>Starts the client's synchronization job after a login of its own and answers get-job once the job has ended.</summary>
        private string Synchronize(string options = "[{}]")
        {
            var cookies = Guid.NewGuid().ToString("N") + ".cookies";
            string Call(string method, string json)
            {
                var answer = _pair.Client.Curl("api/" + method, "-H", Json, "-d", json, "-c", cookies, "-b", cookies);
                return answer.Substring(answer.IndexOf("\r\n\r\n", StringComparison.Ordinal) + 4);
            }
            Assert.Contains("\"userName\":\"SU\"", Call("authentication/login", "[{\"UserName\":\"SU\",\"Password\":\"crm\"}]"));
            Call("offline/start-job", options);
            string job = null;
            for (int i = 0; i < 60; i++)
            {
                job = Call("offline/get-job", "[]");
                if (Status(job) == "Completed" || Status(job) == "Failed")
                {
                    return job;
                }
                Thread.Sleep(1000);
            }
            throw new TimeoutException("The synchronization job did not end: " + job);
        }

        [WebFact]
        public void ServersFilesArriveInTheClientsInFolder()
        {
            Write(Server("2", "out", "i_0002_0001.csv"), "FI;Alpine Tools;Innsbruck\n");
            Write(Server("2", "out", "i_0002_0002.xml"), "<Delta station=\"2\"/>\n");
            using (var users = new GZipStream(File.Create(Server("2", "out", "users.xml.gz")), CompressionMode.Compress))
            {
                users.Write(Encoding.UTF8.GetBytes("<Users/>"), 0, 8);
            }

            Assert.Equal("Completed", Status(Synchronize()));
            Assert.Equal("FI;Alpine Tools;Innsbruck\n", File.ReadAllText(Client("1", "in", "i_0002_0001.csv")));
            Assert.Equal("<Delta station=\"2\"/>\n", File.ReadAllText(Client("1", "in", "i_0002_0002.xml")));
            Assert.Equal("<Users/>", File.ReadAllText(Path.Combine(_pair.Client.Folder, "users.xml")));
        }

        [WebFact]
        public void ClientsFilesArriveInTheServersInFolder()
        {
            Write(Client("1", "out", "o_0002_0001.txt"), "KP;Moser;Linz\n");
            Write(Client("1", "out", "o_0002_0002.txt"), "MA;2026-12-15;Visit\n");

            Assert.Equal("Completed", Status(Synchronize()));
            Assert.Equal("KP;Moser;Linz\n", File.ReadAllText(Server("2", "in", "o_0002_0001.txt")));
            Assert.Equal("MA;2026-12-15;Visit\n", File.ReadAllText(Server("2", "in", "o_0002_0002.txt")));
        }

        [WebFact]
        public void TheJobAndItsTasksCarryTheirNamesAndAWrongPasswordFailsAtTheLogin()
        {
            var job = Synchronize("[{\"Username\":\"SU\",\"Password\":\"wrong\"}]");
            Assert.Contains("\"name\":\"Synchronization of SU (station 2)\"", job);
            Assert.Contains("{\"name\":\"Logging in to the offline server\",\"status\":\"Failed\"}", job);
            Assert.Contains("{\"name\":\"Reloading the configuration\",\"status\":\"Scheduled\"}", job);
        }
    }
}
