/*
 * Exercises the web host end to end: each test starts a WebHost, logs in, posts JSON argument
 * arrays to the import, account-management and event-management endpoints, and checks either
 * values read from the parsed reply with Value or text that appears in the host's data file. Work
 * that finishes after the HTTP reply is observed by polling that file with WaitFor. Refused calls
 * come back as an error object whose type the tests compare.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Xunit;
using static update.Web.Tests.WebHost;

namespace update.Web.Tests
{
    /// <summary>
    /// The import, account management and event management channels of update.Web on update.Crm.Application's services, after a login as SU/crm
    /// on the core stand-in's sample data: FI x0000000100000002 is "Nordwind Logistics", KP x0000000100000001 "Anna Berger".
    /// </summary>
    public class MarketingChannelsTests
    {
        /// <summary>
        /// JSON record references passed as account arguments; the two records are described in the
        /// class summary.
        /// </summary>
        private const string Nordwind = "{\"infoAreaId\":\"FI\",\"recordId\":\"x0000000100000002\"}";
        private const string Berger = "{\"infoAreaId\":\"KP\",\"recordId\":\"x0000000100000001\"}";

        /// <summary>
        /// Re-reads the whole data file up to 100 times, 100 ms apart, so it gives up after about
        /// ten seconds and returns false if the text never appears.
        /// </summary>
        private static bool WaitFor(WebHost host, string text)
        {
            for (int i = 0; i < 100; i++)
            {
                if (File.ReadAllText(host.DataFile).Contains(text))
                {
                    return true;
                }
                Thread.Sleep(100);
            }
            return false;
        }

        [Fact]
        public void ImportCreatesTheFilesRecords()
        {
            using (var host = new WebHost())
            {
                host.Login();
                // Login must run first because the file is placed under sessions/SessionId, and
                // the import request names only the file, not its folder.
                string folder = Path.Combine(host.Folder, "sessions", host.SessionId);
                Directory.CreateDirectory(folder);
                // Columns are named InfoArea.Field and separated by semicolons; the city has a
                // leading space, and the later ">Kiel<" check requires it to be stored as an
                // element's whole text without that space.
                File.WriteAllText(Path.Combine(folder, "companies.csv"), "FI.Company;FI.City\nNordlicht AG; Kiel\n");

                // Send is used instead of Post so the status code can be checked; the body is an
                // array with one element per method argument.
                host.Send("POST", "/api/import/import", "application/json", "[{\"FileName\":\"companies.csv\"}]");

                Assert.Equal(200, host.StatusCode);
                Assert.True(WaitFor(host, "Nordlicht AG"));
                Assert.True(WaitFor(host, ">Kiel<"));
                // A file name that climbs out of the session folder has to be refused with a
                // SecurityException error.
                Assert.Equal("SecurityException", Value(host.Post("import/import", "[{\"FileName\":\"../../crm-data.xml\"}]"), "error", "type"));
            }
        }

        [Fact]
        public void CreateRelationLinksBothAccounts()
        {
            using (var host = new WebHost())
            {
                host.Login();
                // With CreateReciprocalRelation set, the reply carries both uid and reciprocalUid,
                // and each one is fetched back below.
                var created = host.Post("account-management/create-relation",
                    "[{\"Account1\":" + Nordwind + ",\"Account2\":" + Berger + ",\"Relation\":{\"Value\":\"Consultant\"},\"ReciprocalRelation\":{\"Value\":\"Client\"},\"CreateReciprocalRelation\":true}]");
                var relation = host.Post("account-management/get-child-relation", "[{\"RelationUid\":" + Value(created, "uid").ToJson() + "}]");
                var reciprocal = host.Post("account-management/get-child-relation", "[{\"RelationUid\":" + Value(created, "reciprocalUid").ToJson() + "}]");

                Assert.Equal("Consultant", Value(relation, "relation", "relationTableCaption", "text"));
                Assert.Equal("Anna Berger", Value(relation, "relation", "nodeTableCaption", "text"));
                Assert.Equal("Client", Value(reciprocal, "relation", "relationTableCaption", "text"));
                // get-reciprocal-relation takes the forward relation's uid and must point to the
                // reciprocal record that create-relation returned.
                Assert.Equal(Value(created, "reciprocalUid", "recordId"), Value(host.Post("account-management/get-reciprocal-relation", "[" + Value(created, "uid").ToJson() + "]"), "recordId"));
                // A second account whose FI record id differs from the sample's is expected to be
                // rejected with an ArgumentException.
                Assert.Equal("ArgumentException", Value(host.Post("account-management/create-relation",
                    "[{\"Account1\":" + Nordwind + ",\"Account2\":{\"infoAreaId\":\"FI\",\"recordId\":\"x0000000900000009\"}}]"), "error", "type"));
            }
        }

        [Fact]
        public void GetAccountsGivesAPersonsCompany()
        {
            using (var host = new WebHost())
            {
                host.Login();
                // The single argument is itself an array of two references, so the body nests two
                // array levels; results are compared by position with the input.
                var accounts = (object[])WebHost.Parse(host.Send("POST", "/api/account-management/get-accounts", "application/json", "[[" + Berger + "," + Nordwind + "]]"));

                Assert.Equal("x0000000100000001", Value(accounts[0], "accountUid", "recordId"));
                Assert.Equal("x0000000100000002", Value(accounts[1], "accountUid", "recordId"));
            }
        }

        [Fact]
        public void ScheduleEventEvaluationWritesATodo()
        {
            using (var host = new WebHost())
            {
                host.Login();
                host.Send("POST", "/api/event-management/schedule-event-evaluation", "application/json", "[\"EVT1\"]");

                Assert.Equal(200, host.StatusCode);
                // Passes once the event id followed by a semicolon is the start of an element's
                // text in the data file.
                Assert.True(WaitFor(host, ">EVT1;<"));
            }
        }
    }

    internal static class JsonValue
    {
        /// <summary>
        /// Serializes the object that Value returned back to JSON so it can be embedded in the next
        /// request body.
        /// </summary>
        public static string ToJson(this object value) => new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(value);
    }
}
