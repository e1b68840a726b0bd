using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Xunit;
using static update.Web.Tests.WebHost;

namespace update.Web.Tests
{
    /// <summary>
    /// The query channel's background execution (a to-do for the server's snapshot job, TodoJob/7) and the sending of a
    /// saved query to other reps, on the sample data: SU (rep 1, login SU), Maria Huber (rep 2, login MH), Peter Alt
    /// (rep 3, no login) and the saved query "Companies".
    /// </summary>
    public class QueryBackgroundTests
    {
        private static string Send(WebHost host, string target, string repIds, bool overwrite, string message = null) =>
            host.Send("POST", "/api/query/send-to-reps", "application/json",
                "[{\"QueryName\":\"Companies\",\"QueryTargetName\":\"" + target + "\",\"ToRepIds\":" + repIds + ",\"OverwriteExisting\":" +
                (overwrite ? "true" : "false") + (message == null ? "" : ",\"NotifyMessage\":\"" + message + "\"") + "}]");

        [Fact]
        public void BackgroundQueryIsAToDoOfTheServerWithTheQueryDocument()
        {
            using (var host = new WebHost())
            {
                host.Login();
                var answer = host.Post("query/execute-in-background", "[\"select (Company, City) from (FI)\", {\"ResultSetName\":\"All companies\",\"ResultSetIsPrivate\":true,\"MaxRows\":10}]");

                // What the server's MonitorTodos and snapshot job read: a due to-do of type Owner for the server's rep
                // (UpdateServer.RepID 1) on behalf of SU, and the query document linked to it (link 127).
                var todo = Records(host, "TD").Single(r => Field(r, 34) != null && Field(r, 34).StartsWith("7;"));
                Assert.Equal("7;-n:All companies;-r:10;-f:1", Field(todo, 34));
                Assert.Equal(new[] { "1", "5", "1", "1" }, new[] { Field(todo, 0), Field(todo, 4), Field(todo, 5), Field(todo, 18) });
                var key = ((string)todo.Attribute("id")).Split('-').Select(int.Parse).ToArray();
                Assert.Equal(string.Format("x{0:x8}{1:x8}", key[0], key[1]), answer["todoRecordId"]);
                var link = Records(host, "D3").Single(r => Field(r, 4006) == "TD" && Field(r, 4008) == Field(todo, 2));
                var document = Records(host, "D1").Single(r => Field(r, 1) == Field(link, 1));
                string xml = Encoding.UTF8.GetString(Convert.FromBase64String(document.Element("blob").Value));
                Assert.Contains("FormatDefinition", xml);
                Assert.Contains("FI", xml);
            }
        }

        [Fact]
        public void BackgroundCsvNeedsNoNameButASnapshotDoes()
        {
            using (var host = new WebHost())
            {
                // MaxRows -1 stands for the configured export limit.
                var config = Path.Combine(host.Folder, "system", "Config_0.xml");
                File.WriteAllText(config, File.ReadAllText(config).Replace("<WebConfigParameterValueCollection>",
                    "<WebConfigParameterValueCollection><WebConfigParameterValue Id=\"9901\" ConfigId=\"0\" VerticalId=\"0\" Name=\"Export.MaxRecords\"><Value>1</Value></WebConfigParameterValue>"));
                host.Login();
                host.Post("query/execute-in-background", "[\"select (Company) from (FI)\", {\"ResultSetName\":\"a;b\",\"OutputType\":\"Csv\"}]");
                host.Post("query/execute-in-background", "[\"select (Company) from (FI)\", {\"OutputType\":\"Csv\"}]");
                host.Post("query/execute-in-background", "[\"select (Company) from (FI)\", {\"OutputType\":\"Csv\",\"MaxRows\":-1}]");
                var parameters = Records(host, "TD").Select(r => Field(r, 34)).Where(p => p != null && p.StartsWith("7;")).ToArray();
                // The name's separator is escaped as the job's split expects.
                Assert.Equal(new[] { "7;-n:a\\;b;-r:0;-f:0;-csv", "7;-r:0;-f:0;-csv", "7;-r:1;-f:0;-csv" }, parameters);
                Assert.Equal("ArgumentException", Value(host.Post("query/execute-in-background", "[\"select (Company) from (FI)\", {}]"), "error", "type"));
            }
        }

        [Fact]
        public void SentQueryBecomesTheRecipientsPrivateQueryAndNotifiesHim()
        {
            using (var host = new WebHost())
            {
                host.Login();
                Send(host, "From SU", "[2]", false, "SU sent you a query");

                var format = Records(host, "FT").Single(r => Field(r, 4) == "From SU");
                Assert.Equal(new[] { "32", "MH" }, new[] { Field(format, 1), Field(format, 2) });
                var message = Records(host, "MD").Single(r => Field(r, 8) == "SU sent you a query");
                Assert.Equal(new[] { "2", "1", "From SU" }, new[] { Field(message, 0), Field(message, 4), Field(message, 9) });
            }
        }

        [Fact]
        public void ExistingQueryIsReplacedOnlyWithOverwriteAndRepsWithoutLoginGetNothing()
        {
            using (var host = new WebHost())
            {
                host.Login();
                Send(host, "From SU", "[2]", false);
                Send(host, "From SU", "[2,3]", false, "again");
                Assert.Single(Records(host, "FT"), r => Field(r, 4) == "From SU");
                // Neither the skipped recipient nor the rep without a login is notified.
                Assert.DoesNotContain(Records(host, "MD"), r => Field(r, 8) == "again");

                Send(host, "From SU", "[2]", true, "replaced");
                Assert.Single(Records(host, "FT"), r => Field(r, 4) == "From SU");
                Assert.Single(Records(host, "MD"), r => Field(r, 8) == "replaced");
                Assert.Equal("ArgumentException", Value(Parse(Send(host, "", "[2]", false)), "error", "type"));
            }
        }
    }
}
