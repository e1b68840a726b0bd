using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Linq;
using update.Crm.Contracts;
using update.Crm.Core.Contracts;
using update.Lib.ComponentModel;
using update.Lib.Contracts;
using update.Lib.Contracts.Jobs;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using Xunit;
using static update.Web.Tests.WebHost;

namespace update.Web.Tests
{
    /// <summary>
    /// The server's snapshot job (update.Crm.Server's TodoJob/7, queued by MonitorTodos) on the core stand-in: it runs the query document
    /// of a background query's to-do through the core's CreateSnapshot or ExportToFile, and the query channel reads the
    /// snapshot back; the rules tests call the core as the job does. Sample data: SU (rep 1), companies Acme Trading (Vienna, FI 1-1) and
    /// Nordwind Logistics (Hamburg, FI 1-2), persons Anna Berger and Lars Hansen.
    /// </summary>
    public class QuerySnapshotTests
    {
        /// <summary>Joins the server part and lets MonitorTodos run the background query's to-do.</summary>
        private static IQueuedJob RunTodo(WebHost host, object todoRecordId)
        {
            host.JoinServer();
            return host.RunTodo(todoRecordId);
        }

        private static XElement Message(WebHost host, object todoRecordId)
        {
            var todo = Records(host, "TD").Single(r => string.Format("x{0:x8}{1:x8}", int.Parse(Field(r, 1)), int.Parse(Field(r, 2))) == (string)todoRecordId);
            Assert.Equal("2", Field(todo, 18));
            return Records(host, "MD").Single(r => Field(r, 4008) == Field(todo, 2));
        }

        /// <summary>Schedules the query in the background and hands back the query document linked to its to-do.</summary>
        private static string Schedule(WebHost host, string statement, string options)
        {
            var todoId = (string)host.Post("query/execute-in-background", "[\"" + statement + "\", " + options + "]")["todoRecordId"];
            var todo = Records(host, "TD").Single(r => string.Format("x{0:x8}{1:x8}", int.Parse(Field(r, 1)), int.Parse(Field(r, 2))) == todoId);
            var link = Records(host, "D3").Single(r => Field(r, 4006) == "TD" && Field(r, 4008) == Field(todo, 2));
            var document = Records(host, "D1").Single(r => Field(r, 1) == Field(link, 1));
            return Encoding.UTF8.GetString(Convert.FromBase64String(document.Element("blob").Value));
        }

        /// <summary>Calls the core's query engine in the user's session, as the snapshot job does with the server's session.</summary>
        private static T Core<T>(WebHost host, Func<IQueries, T> call)
        {
            using (Session.EnsureScope(host.SessionId))
            using (Operation.CreateScope(Session.Current))
            {
                return call(Operation.Current.Get<update.Crm.Core.Contracts.ISession>().Queries);
            }
        }

        private static long Snapshot(WebHost host, string statement, string name, bool isPrivate, int maxRows = 0, int repId = 1)
        {
            string xml = Schedule(host, statement, "{\"ResultSetName\":\"" + name + "\",\"ResultSetIsPrivate\":" + (isPrivate ? "true" : "false") + "}");
            return Core(host, q => q.CreateSnapshot(new CreateQueryResultSnapshotRequest { OnBehalfOfRepId = repId, QueryXml = xml, SnapshotName = name, MaxRows = maxRows, IsPrivate = isPrivate }));
        }

        private static object[] SnapshotList(WebHost host, bool isPrivate) =>
            (object[])Value(host.Post("query/get-snapshot-list", "[{\"IncludePrivate\":" + (isPrivate ? "true" : "false") + ",\"IncludePublic\":" + (isPrivate ? "false" : "true") + "}]"), "snapshots", "rows");

        [Fact]
        public void BackgroundQueryBecomesASnapshotThatTheChannelLists()
        {
            using (var host = new WebHost())
            {
                host.Login();
                var todo = host.Post("query/execute-in-background", "[\"select (Company, City) from (FI) where (City='Vienna' or City='Hamburg')\", {\"ResultSetName\":\"Two cities\",\"ResultSetIsPrivate\":true}]")["todoRecordId"];
                var job = RunTodo(host, todo);

                // The to-do is done, its message tells of the snapshot, and its query document is gone.
                Assert.Equal(JobStatus.Completed, job.Status);
                Assert.Equal("The query result Two cities has been created.", Field(Message(host, todo), 8).Split(new[] { ": " }, 2, StringSplitOptions.None)[1]);
                Assert.DoesNotContain(Records(host, "D1"), r => Field(r, 6) == "query.xml");
                var row = (object[])SnapshotList(host, true).Single();
                Assert.Equal(new object[] { "Two cities", "SU", true, 2 }, new[] { row[1], row[4], row[5], row[6] });
                Assert.Contains("\"name\":\"Two cities\"", host.Send("POST", "/api/query/get-snapshot-by-name", "application/json", "[\"Two cities\", true]"));
                // Each row holds the record id of its company; the columns name the output fields.
                Assert.Equal(new[] { "4294967297", "4294967298" }, Records(host, "Q4").Select(r => Field(r, 4)).ToArray());
                Assert.Equal(new[] { "FI 2", "FI 8" }, Records(host, "Q2").Select(r => Field(r, 4) + " " + Field(r, 5)).ToArray());
                // The snapshot runs again as a list of its rows.
                var rows = host.Send("POST", "/api/query/execute-snapshot", "application/json", "[" + new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(row[0]) + ", null]");
                Assert.Contains("Acme Trading", rows);
                Assert.Contains("Nordwind Logistics", rows);
            }
        }

        [Fact]
        public void BackgroundCsvQueryIsWrittenToAFileOfItsName()
        {
            using (var host = new WebHost())
            {
                host.Login();
                var todo = host.Post("query/execute-in-background", "[\"select (Company, Revenue) from (FI)\", {\"ResultSetName\":\"Revenues\",\"OutputType\":\"Csv\"}]")["todoRecordId"];
                var job = RunTodo(host, todo);

                // The file becomes a document of the to-do's message.
                Assert.Equal(JobStatus.Completed, job.Status);
                var message = Message(host, todo);
                Assert.EndsWith("The query result has been written to Revenues.csv.", Field(message, 8));
                var link = Records(host, "D3").Single(r => Field(r, 4006) == "MD" && Field(r, 4008) == Field(message, 2));
                var document = Records(host, "D1").Single(r => Field(r, 1) == Field(link, 1));
                Assert.Equal("Revenues.csv", Field(document, 6));
                Assert.Equal("\uFEFFCompany;Revenue\nAcme Trading;1500000\nNordwind Logistics;820000\n", Encoding.UTF8.GetString(Convert.FromBase64String(document.Element("blob").Value)));
            }
        }

        [Fact]
        public void MaxRowsAndChildTablesShapeTheSnapshotRows()
        {
            using (var host = new WebHost())
            {
                host.Login();
                // One row per company and linked person; each row holds one record per table (column group).
                long id = Snapshot(host, "select (Company, P.LastName) from (FI) with (KP as P)", "Contacts", false);
                var rows = Records(host, "Q3").Where(r => Field(r, 1) == (id & 0xffffffff).ToString()).ToArray();
                var records = Records(host, "Q4");
                Assert.Equal(records.Length, rows.Length * 2);
                Assert.Equal(new[] { "0", "1" }, records.Where(r => Field(r, 2) == "0").Select(r => Field(r, 3)).ToArray());

                Snapshot(host, "select (Company) from (FI)", "First company", false, 1);
                var shared = SnapshotList(host, false).Cast<object[]>().ToDictionary(r => (string)r[1], r => r[6]);
                Assert.Equal(rows.Length, shared["Contacts"]);
                Assert.Equal(1, shared["First company"]);
                // A private snapshot belongs to the rep on whose behalf it ran (Maria Huber, rep 2); shared ones are not in
                // the private list, and the name is looked up with its privacy.
                Snapshot(host, "select (Company) from (FI)", "Maria's", true, 0, 2);
                Assert.Empty(SnapshotList(host, true));
                Assert.Equal("null", host.Send("POST", "/api/query/get-snapshot-by-name", "application/json", "[\"Contacts\", true]"));
            }
        }

        [Fact]
        public void CatalogConditionsSelectByTheValuesCode()
        {
            using (var host = new WebHost())
            {
                host.Login();
                // The query format holds a catalog value as code and text (Germany: code 2); Nordwind Logistics is German.
                Snapshot(host, "select (Company) from (FI) where (Country='Germany')", "German companies", false);
                Assert.Equal(new[] { "4294967298" }, Records(host, "Q4").Select(r => Field(r, 4)).ToArray());
                Assert.Equal("1", Field(Records(host, "Q1").Single(), 11));
            }
        }

        [Fact]
        public void UnnamedSnapshotsAndOtherFileTypesAreRefused()
        {
            using (var host = new WebHost())
            {
                host.Login();
                string xml = Schedule(host, "select (Company) from (FI)", "{\"OutputType\":\"Csv\"}");
                Assert.Throws<NotSupportedException>(() => Core(host, q => q.ExportToFile(new ExportQueryToFileRequest { QueryXml = xml, Name = "query", ContentType = "application/pdf" })));
                Assert.ThrowsAny<Exception>(() => Core(host, q => q.CreateSnapshot(new CreateQueryResultSnapshotRequest { QueryXml = xml })));
                Assert.Empty(Records(host, "Q1"));
            }
        }
    }
}
