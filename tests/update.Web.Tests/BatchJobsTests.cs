using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using update.Crm.Contracts;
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
    /// The bulk update and delete of the business objects channel (update.Web), run by the server's to-do jobs (update.Crm.Server: BatchUpdateJob,
    /// BatchDeleteJob, BatchDeleteNoComJob) through MonitorTodos on the core stand-in's sample data (companies Acme Trading
    /// in Vienna and Nordwind Logistics in Hamburg). The server part is loaded as its plug-in adds it: its exports (the to-do
    /// jobs) and the CRM application as the session factory of queued jobs.
    /// </summary>
    public class BatchJobsTests
    {

        /// <summary>The data file's id ("StatNo-SeqNo") of a record id such as x0000000100000004.</summary>
        private static string Id(object recordId) =>
            Convert.ToInt64(((string)recordId).Substring(1, 8), 16) + "-" + Convert.ToInt64(((string)recordId).Substring(9), 16);

        /// <summary>
        /// Makes the to-do an owner to-do (type 5) shown and due since yesterday, with the strategy parameter if one is given,
        /// lets MonitorTodos queue it and waits for its job.
        /// </summary>
        private static IQueuedJob RunTodo(WebHost host, object todoRecordId, string strategyParameter = null)
        {
            host.JoinServer();
            var parameter = strategyParameter == null ? string.Empty : ",{\"Field\":\"StrategyParameter\",\"Value\":\"" + strategyParameter + "\"}";
            host.Post("crud/update", "[\"TD." + todoRecordId + "\", [{\"Field\":\"Type\",\"Value\":\"#5\"},{\"Field\":\"State\",\"Value\":\"#1\"}," +
                "{\"Field\":\"NextDate\",\"Value\":\"" + DateTime.Today.AddDays(-1).ToString("yyyyMMdd") + "\"},{\"Field\":\"NextTime\",\"Value\":\"0000\"}" + parameter + "], null]");
            return host.RunTodo(todoRecordId);
        }

        private static object Schedule(WebHost host, string method, string options) => Value(host.Post("business-objects/" + method, "[" + options + "]"), "uid", "recordId");

        [Fact]
        public void BulkUpdateJobSetsTheValuesOnTheRecordsOfTheQuery()
        {
            using (var host = new WebHost())
            {
                host.Login();
                var todo = Schedule(host, "bulk-update", "{\"InfoAreaId\":\"FI\",\"Changes\":[{\"Field\":\"Division\",\"Value\":\"Retail\"}]}");
                var job = RunTodo(host, todo);

                Assert.Equal(JobStatus.Completed, job.Status);
                Assert.Equal(new[] { "Retail", "Retail" }, new[] { Field(Record(host, "FI", "1-1"), 4), Field(Record(host, "FI", "1-2"), 4) });
                var todoRecord = Record(host, "TD", Id(todo));
                Assert.Equal("2", Field(todoRecord, 18));
                Assert.Contains(XDocument.Load(host.DataFile).Descendants("record"), r => (string)r.Attribute("area") == "MD" && Field(r, 8).EndsWith("2 record(s) of FI updated."));
            }
        }

        [Fact]
        public void ScheduledToDosAreShownAndRunWithoutAnEdit()
        {
            using (var host = new WebHost())
            {
                host.Login();
                // The scheduler's to-dos of the server's rep: a bulk update due now and a calculation with no due date.
                var update = Schedule(host, "bulk-update", "{\"InfoAreaId\":\"FI\",\"Changes\":[{\"Field\":\"Division\",\"Value\":\"Retail\"}]}");
                var calculation = Value(host.Post("scheduler/schedule", "[\"Calculation\",\"17;20260101;20261231\",null]"), "uid", "recordId");
                host.JoinServer();

                Assert.Equal(JobStatus.Completed, host.RunTodo(update).Status);
                // The calculation's job ends in the stand-in's missing engine; its to-do is marked Error and not queued again.
                Assert.Equal(JobStatus.Failed, host.RunTodo(calculation).Status);
                Assert.Equal(new[] { "Retail", "Retail", "2", "6" }, new[] { Field(Record(host, "FI", "1-1"), 4), Field(Record(host, "FI", "1-2"), 4), Field(Record(host, "TD", Id(update)), 18), Field(Record(host, "TD", Id(calculation)), 18) });
            }
        }

        [Fact]
        public void BulkUpdateJobWithAnAggregatingConditionChangesNoRecord()
        {
            using (var host = new WebHost())
            {
                host.Login();
                var todo = Schedule(host, "bulk-update", "{\"InfoAreaId\":\"FI\",\"FilterStatement\":\"select from (FI) where (COUNT()>'1')\",\"Changes\":[{\"Field\":\"Division\",\"Value\":\"Retail\"}]}");
                var job = RunTodo(host, todo);

                Assert.Equal(JobStatus.Failed, job.Status);
                Assert.Contains("complex (aggregating) query conditions", job.Error.Message);
                Assert.DoesNotContain(Records(host, "FI"), r => Field(r, 4) == "Retail");
            }
        }

        [Fact]
        public void BulkDeleteJobDeletesTheRecordsOfTheQuery()
        {
            using (var host = new WebHost())
            {
                host.Login();
                var todo = Schedule(host, "bulk-delete", "{\"InfoAreaId\":\"FI\",\"DeletionType\":\"Delete\",\"Filters\":[{\"InfoAreaId\":\"FI\",\"FieldId\":8,\"Value\":\"Hamburg\"}]}");
                var job = RunTodo(host, todo);

                Assert.Equal(JobStatus.Completed, job.Status);
                Assert.Null(Record(host, "FI", "1-2"));
                Assert.NotNull(Record(host, "FI", "1-1"));
            }
        }

        [Fact]
        public void BulkDeleteWithoutCommunicationJobDeletesTheRecordsOfTheQuery()
        {
            using (var host = new WebHost())
            {
                host.Login();
                var todo = Schedule(host, "bulk-delete", "{\"InfoAreaId\":\"FI\",\"DeletionType\":\"Delete\",\"Filters\":[{\"InfoAreaId\":\"FI\",\"FieldId\":8,\"Value\":\"Vienna\"}]}");
                var job = RunTodo(host, todo, "16;FI");

                Assert.Equal(JobStatus.Completed, job.Status);
                Assert.Null(Record(host, "FI", "1-1"));
                Assert.Contains(XDocument.Load(host.DataFile).Descendants("record"), r => (string)r.Attribute("area") == "MD" && Field(r, 8).EndsWith("1 record(s) of FI deleted without communication."));
            }
        }

        [Fact]
        public void TodoWithoutItsQueryDocumentFailsAndTellsWhy()
        {
            using (var host = new WebHost())
            {
                host.Login();
                var created = host.Post("crud/create", "[\"TD\", [{\"Field\":\"RepID\",\"Value\":\"1\"},{\"Field\":\"Name\",\"Value\":\"Delete all\"}], null]");
                var todo = Value(created, "businessObject", "uid", "recordId");
                var job = RunTodo(host, todo, "15;FI");

                Assert.Equal(JobStatus.Failed, job.Status);
                Assert.StartsWith("Failed to get required document 'query.xml'", job.Error.Message);
                Assert.Equal("6", Field(Record(host, "TD", Id(todo)), 18));
                Assert.NotNull(Record(host, "FI", "1-1"));
            }
        }

        [Fact]
        public void ChannelChecksTheChangesAndTheOptions()
        {
            using (var host = new WebHost())
            {
                host.Login();
                Assert.Equal("UnknownFieldException", Value(host.Post("business-objects/bulk-update", "[{\"InfoAreaId\":\"FI\",\"Changes\":[{\"Field\":\"NoSuchField\",\"Value\":\"x\"}]}]"), "error", "type"));
                Assert.Equal("ArgumentNullException", Value(host.Post("business-objects/bulk-delete", "[null]"), "error", "type"));
            }
        }

        [Fact]
        public void ConfigurationAssignmentOfARepStaysBehindTheEditionCheck()
        {
            using (var host = new WebHost())
            {
                host.Login();
                // Only the enterprise edition hooks the configuration assignment into the rep's commands (the new command
                // then clears the calculated configuration fields); here the value is written as given.
                var created = host.Post("crud/create", "[\"ID\", [{\"Field\":\"RepName\",\"Value\":\"Eva Gruber\"},{\"Field\":\"WebConfiguration\",\"Value\":\"3\"}], null]");
                var record = Record(host, "ID", Id(Value(created, "businessObject", "uid", "recordId")));
                Assert.Equal("3", Field(record, 125));
                Assert.False(Application.IsEnterpriseVersion);
            }
        }
    }
}
