/*
 * Drives the process, trigger, account management, planning, serial entry, import, business
 * object, merge, offline, administration and test channels through a new WebHost per fact. Each
 * fact logs in first and then posts JSON argument arrays to the API routes. Answers are read with
 * WebHost's Value and Answer helpers, and failures are checked by the exception type name the
 * channel reports in the answer, not by an HTTP status. Background work is followed through
 * IJobManager by its execution id, or by polling the host's data file for a text the work writes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using update.Crm.Contracts;
using update.Lib.ComponentModel;
using update.Lib.Contracts;
using update.Lib.Contracts.Jobs;
using update.Lib.Extensions;
using update.Web.Contracts;
using Xunit;
using static update.Web.Tests.WebHost;

namespace update.Web.Tests
{
    /// <summary>
    /// The jobs of the process, account, planning, record and administration channels that the other test files leave
    /// out, on the sample configuration and data after a login as SU/crm (companies Acme Trading and Nordwind Logistics,
    /// persons Anna Berger and Lars Hansen, relations PB 1 to 3, the service contract WR 2, rep 1's appointments MA).
    /// </summary>
    public class AccountPlanningAndRecordChannelsTests
    {
        /// <summary>
        /// Uid objects in the JSON form the channels accept: the two sample companies (FI) and the
        /// two sample persons (KP).
        /// </summary>
        private const string Acme = "{\"infoAreaId\":\"FI\",\"recordId\":\"x0000000100000001\"}";
        private const string Nordwind = "{\"infoAreaId\":\"FI\",\"recordId\":\"x0000000100000002\"}";
        private const string Berger = "{\"infoAreaId\":\"KP\",\"recordId\":\"x0000000100000001\"}";
        private const string Hansen = "{\"infoAreaId\":\"KP\",\"recordId\":\"x0000000100000002\"}";

        /// <summary>
        /// Reads error.type, the exception type name a channel puts into its answer on failure.
        /// </summary>
        private static string ErrorType(object answer) => (string)Value(answer, "error", "type");

        /// <summary>
        /// Reads the whole data file every 100 ms, up to 50 times (about five seconds), and returns
        /// false if the text never shows up, so callers assert on the result.
        /// </summary>
        private static bool WaitFor(WebHost host, string text)
        {
            for (var i = 0; i < 50; i++)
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
        public void StepGraphAndTriggerBatchFollowTheConfigurationAndTheRecords()
        {
            using (var host = new WebHost())
            {
                host.Login();
                var graph = host.Post("process/get-process-step-graph", "[\"SampleStep\"]");
                // Single fails unless the graph's data dictionary holds exactly one step.
                Assert.Equal("SampleStep", Value(((Dictionary<string, object>)graph["data"]).Values.Single(), "name"));

                // The fields are set on each record: a new company lacks its name, Acme has one.
                var batch = (object[])host.Post("triggers/execute-batch", "[[{\"infoAreaId\":\"FI\"}," + Acme + "], {\"Fields\":[{\"Field\":\"City\",\"Value\":\"Graz\"}]}]")["triggerResults"];
                // Results keep the order of the uids: index 0 belongs to the uid without a record
                // id, index 1 to the existing company.
                Assert.Equal("The field 'Company' must not be empty.", Value(batch[0], "messages", 0, "text"));
                Assert.Empty((object[])Value(batch[1], "messages"));
                // An unknown info area id is reported as UnknownInfoAreaException.
                Assert.Equal("UnknownInfoAreaException", ErrorType(host.Post("triggers/get", "[\"ZZ\", {}]")));
            }
        }

        [Fact]
        public void PersonsAreLinkedToTheirMainPersonAndRelationsJoinTheAssociation()
        {
            using (var host = new WebHost())
            {
                host.Login();
                // The first person is linked to the second as main person, so the second then
                // lists the first as its child relation.
                host.Send("POST", "/api/account-management/link-to-main-person", "application/json", "[" + Berger + "," + Hansen + "]");
                var relations = (object[])host.Post("account-management/get-child-relations", "[{\"ParentUid\":" + Hansen + "}]")["relations"];
                Assert.Equal("Anna Berger", Value(relations.Single(), "nodeTableCaption", "text"));
                // A company as the first uid is refused with ArgumentException.
                Assert.Equal("ArgumentException", ErrorType(host.Post("account-management/link-to-main-person", "[" + Acme + "," + Hansen + "]")));

                // Association changes take an array of uid arrays; the checks read index 0 of the
                // company's child relations, which this PB record must be for the flag to toggle.
                const string supplier = "[[{\"infoAreaId\":\"PB\",\"recordId\":\"x0000000100000001\"}]]";
                const string children = "[{\"ParentUid\":" + Acme + "}]";
                host.Send("POST", "/api/account-management/add-to-association", "application/json", supplier);
                Assert.Equal(true, Value(host.Post("account-management/get-child-relations", children), "relations", 0, "inAssociation"));
                host.Send("POST", "/api/account-management/remove-from-association", "application/json", supplier);
                Assert.Equal(false, Value(host.Post("account-management/get-child-relations", children), "relations", 0, "inAssociation"));
                // A company uid is not a relation and is refused; a query without ParentUid fails
                // with InvalidOperationException.
                Assert.Equal("ArgumentException", ErrorType(host.Post("account-management/add-to-association", "[[" + Acme + "]]")));
                Assert.Equal("InvalidOperationException", ErrorType(host.Post("account-management/get-child-relations", "[{}]")));
            }
        }

        [Fact]
        public void HierarchyLeadsFromTheRootThroughTheRelatedRecords()
        {
            using (var host = new WebHost())
            {
                host.Login();
                // Nordwind's relation to Acme is the first level; Acme's relations (to Nordwind and Lars Hansen) the second.
                var relations = (object[])host.Post("account-management/get-hierarchy-relations", "[{\"Uid\":" + Nordwind + "}]")["relations"];
                // Rows come in hierarchy order: the root relation at level 0, then its two
                // relations at level 1.
                Assert.Equal(new object[] { "Acme Trading Vienna", "Nordwind Logistics Hamburg", "Lars Hansen" }, relations.Select(r => Value(r, "nodeTableCaption", "text")).ToArray());
                Assert.Equal(new object[] { 0, 1, 1 }, relations.Select(r => Value(r, "hierarchy", "levelIndex")).ToArray());
                // The third row's parentUid matches the first row's relationUid by record id, so
                // children point at the relation they hang below.
                Assert.Equal(Value(relations[0], "hierarchy", "relationUid", "recordId"), Value(relations[2], "hierarchy", "parentUid", "recordId"));
                Assert.Equal("InvalidOperationException", ErrorType(host.Post("account-management/get-hierarchy-relations", "[{}]")));
            }
        }

        [Fact]
        public void UtilizationItemAndRouteChangesComeFromTheAppointments()
        {
            using (var host = new WebHost())
            {
                host.Login();
                // The second argument is an empty options object.
                var item = host.Post("resource-planning/get-utilization-item", "[{\"infoAreaId\":\"MA\",\"recordId\":\"x0000000100000001\"}, {}]");
                Assert.Equal("Project kick-off", Value(item, "resourceUtilizationItem", "caption"));

                const string day = "[{\"RepId\":1,\"Date\":\"2026-01-12T00:00:00\"}]";
                // update-plan is sent the rep and day, and its raw answer must contain the
                // appointment's record id.
                Assert.Contains("x0000000100000001", host.Send("POST", "/api/visit-planning/update-plan", "application/json", day));
                // Removing the appointment from rep 1's route answers with isPartOfRoute false,
                // and get-plan for the same day no longer lists it.
                var removed = host.Send("POST", "/api/visit-planning/remove-from-route", "application/json", "[{\"RepId\":1,\"Uid\":{\"infoAreaId\":\"MA\",\"recordId\":\"x0000000100000001\"}}]");
                Assert.Contains("\"isPartOfRoute\":false", removed);
                Assert.DoesNotContain("\"recordId\":\"x0000000100000001\"", host.Send("POST", "/api/visit-planning/get-plan", "application/json", day));
                // Without a Uid the removal is refused with ArgumentException.
                Assert.Equal("ArgumentException", ErrorType(host.Post("visit-planning/remove-from-route", "[{\"RepId\":1}]")));

                // Suggestions are created asynchronously, so the fact waits until the data file
                // contains area="SV" before deleting that day's suggestions; afterwards none may
                // remain.
                host.Send("POST", "/api/visit-planning/create-suggestions-async", "application/json", "[{\"RepId\":1,\"StartTime\":\"2026-01-12T13:00:00\",\"EndTime\":\"2026-01-12T17:00:00\"}]");
                Assert.True(WaitFor(host, "area=\"SV\""));
                host.Send("POST", "/api/visit-planning/delete-suggestions", "application/json", "[{\"RepId\":1,\"StartDate\":\"2026-01-12T00:00:00\",\"EndDate\":\"2026-01-12T00:00:00\"}]");
                Assert.DoesNotContain("area=\"SV\"", File.ReadAllText(host.DataFile));
            }
        }

        [Fact]
        public void SerialEntryOptionsNameTheHeaderOfTheLinkedRecord()
        {
            using (var host = new WebHost())
            {
                host.Login();
                const string contract = "{\"infoAreaId\":\"WR\",\"recordId\":\"x0000000100000002\",\"linkId\":-1}";
                // A null first argument is accepted, while an unknown name fails with
                // NotSupportedException.
                Assert.Equal("WR", host.Post("serial-entry/get-options", "[null," + contract + "]")["listHeaderGroupName"]);
                Assert.Equal("NotSupportedException", ErrorType(host.Post("serial-entry/get-options", "[\"NoSuch\"," + contract + "]")));
            }
        }

        [Fact]
        public void ImportFormatsAreListedAndTheTestRunIsQueued()
        {
            using (var host = new WebHost())
            {
                host.Login();
                // dateFormat lists the accepted date patterns, among them yyyy-MM-dd.
                Assert.Contains("yyyy-MM-dd", (object[])host.Post("import/get-formats", "{}")["dateFormat"]);
                // The CSV is written into the session's folder under the host folder, where
                // import-test finds it by file name.
                string folder = Path.Combine(host.Folder, "sessions", host.SessionId);
                Directory.CreateDirectory(folder);
                // Semicolon-separated, with a header of info area and field names and one data
                // row.
                File.WriteAllText(Path.Combine(folder, "companies.csv"), "FI.Company;FI.City\nNordlicht AG;Kiel\n");

                // The test run reads the rows and creates no record; a missing file fails the job.
                var jobs = Application.Current.Get<IJobManager>();
                // Answer yields the job id; the job is fetched from IJobManager and awaited for up
                // to ten seconds.
                var job = jobs[(int)Answer(host, "import/import-test", "[{\"FileName\":\"companies.csv\",\"MaxRows\":2}]")];
                Assert.True(job.Wait(TimeSpan.FromSeconds(10)));
                Assert.Equal(JobStatus.Completed, job.Status);
                Assert.NotNull(job.Result);
                // The row's company name must not reach the data file, since a test run creates no
                // record.
                Assert.DoesNotContain("Nordlicht AG", File.ReadAllText(host.DataFile));
                var missing = jobs[(int)Answer(host, "import/import-test", "[{\"FileName\":\"nosuch.csv\"}]")];
                Assert.True(missing.Wait(TimeSpan.FromSeconds(10)));
                // The request for a missing file still returns a job id; the job ends with
                // FileNotFoundException as its Error.
                Assert.IsType<FileNotFoundException>(missing.Error);
            }
        }

        [Fact]
        public void RecordsAreDuplicatedUpdatedAndReadTogether()
        {
            using (var host = new WebHost())
            {
                host.Login();
                var duplicate = host.Post("business-objects/duplicate", "[{\"Uid\":" + Nordwind + "}]");
                // The copy's uid is built from the record id in the duplicate's answer; reading
                // its Company back gives the source's name under value key 2.
                var copy = "{\"infoAreaId\":\"FI\",\"recordId\":\"" + Value(duplicate, "uid", "recordId") + "\"}";
                Assert.Equal("Nordwind Logistics", Value(host.Post("crud/read", "{\"uid\":" + copy + ",\"fields\":[\"Company\"]}"), "businessObject", "values", "2"));

                // The URL carries the uid as info area and record id joined by a dot; a uid
                // without recordId is refused.
                Assert.Contains("uid=FI.x0000000100000001", (string)Value(host.Post("business-objects/get-urls", "[" + Acme + "]"), "urls", "url"));
                Assert.Equal("ArgumentException", ErrorType(host.Post("business-objects/get-urls", "[{\"infoAreaId\":\"FI\"}]")));

                host.Post("business-objects/update-many", "[[" + Acme + "," + Nordwind + "],[{\"Field\":\"Country\",\"Value\":\"Austria\"}]]");
                // read-common-values returns only the fields whose values agree across the
                // records, so after update-many only key 5 (Country, now Austria) remains and City
                // is left out.
                var common = (Dictionary<string, object>)Value(host.Post("business-objects/read-common-values", "[[" + Acme + "," + Nordwind + "],[\"Country\",\"City\"]]"), "businessObject", "values");
                Assert.Equal(new[] { "5" }, common.Keys.ToArray());
                Assert.Equal("Austria", common["5"]);
                // Uids from different info areas are refused with ArgumentException.
                Assert.Equal("ArgumentException", ErrorType(host.Post("business-objects/read-common-values", "[[" + Acme + "," + Berger + "],[\"Country\"]]")));

                // get-links lists the FI records linked to the person, here the first company.
                Assert.Equal("x0000000100000001", Value(((object[])Answer(host, "business-objects/get-links", "[" + Berger + ",[\"FI\"]]")).Single(), "recordId"));
            }
        }

        [Fact]
        public void BulkOperationsAreScheduledAsTodosWithTheirDocuments()
        {
            using (var host = new WebHost())
            {
                host.Login();
                // Bulk update and bulk delete only schedule a TD record and return its uid; the
                // work appears in the data file later, so each is awaited by a text it writes.
                Assert.Equal("TD", Value(host.Post("business-objects/bulk-update", "[{\"InfoAreaId\":\"FI\",\"Changes\":[{\"Field\":\"Country\",\"Value\":\"Austria\"}]}]"), "uid", "infoAreaId"));
                Assert.True(WaitFor(host, "defaultvalues.xml"));
                Assert.Equal("TD", Value(host.Post("business-objects/bulk-delete", "[{\"InfoAreaId\":\"KP\",\"DeletionType\":\"Delete\"}]"), "uid", "infoAreaId"));
                Assert.True(WaitFor(host, ";KP</value>"));
            }
        }

        [Fact]
        public void MergeIsDisposedByItsId()
        {
            using (var host = new WebHost())
            {
                host.Login();
                var merge = host.Post("record-merge/create", "[" + Acme + "," + Nordwind + "]");
                // The mergeId is sent back as a JSON string; dispose answers with an empty body
                // and status 200.
                Assert.Equal(string.Empty, host.Send("POST", "/api/record-merge/dispose", "application/json", "[\"" + merge["mergeId"] + "\"]"));
                Assert.Equal(200, host.StatusCode);
            }
        }

        [Fact]
        public void OfflineSettingsNameTheClient()
        {
            using (var host = new WebHost())
            {
                host.Login();
                Assert.Equal("http://localhost:7575", Value(host.Post("offline/get-settings", "{}"), "settings", "commonClientUrl"));
                // The client URL extends the common client URL with a path, and the station check
                // with the login's own credentials answers false.
                Assert.Equal("http://localhost:7575/crm/offlineClient", Answer(host, "offline/get-client-url", "{}"));
                Assert.Equal(false, Answer(host, "offline/is-station-to-reinitialize", "[{\"Username\":\"SU\",\"Password\":\"crm\"}]"));
            }
        }

        [Fact]
        public void AdministrationReadsTheFieldsChecksPasswordsAndRefreshesTheCaches()
        {
            using (var host = new WebHost())
            {
                host.Login();
                // invalidate-cache answers with an empty body and status 200.
                Assert.Equal(string.Empty, host.Send("POST", "/api/administration/invalidate-cache", "application/json", "[{}]"));
                Assert.Equal(200, host.StatusCode);

                // Single fails unless exactly one field of FI has id 2, and that field must be
                // labelled Company.
                Assert.Equal("Company", Value(((object[])Answer(host, "administration/get-fields", "[\"FI\"]")).Single(f => (int)Value(f, "fieldId") == 2), "label"));
                Assert.Equal(true, Answer(host, "administration/is-authenticated", "[\"SU\",\"crm\"]"));
                Assert.Equal(false, Answer(host, "administration/is-authenticated", "[\"SU\",\"wrong\"]"));

                // The lock is taken and then released; only the status code of the release is
                // checked.
                Assert.Equal(true, host.Post("administration/get-data-model-lock", "{}")["success"]);
                host.Send("POST", "/api/administration/release-data-model-lock", "application/json", "{}");
                Assert.Equal(200, host.StatusCode);
            }
        }

        [Fact]
        public void TestJobRunsInTheCallersSession()
        {
            using (var host = new WebHost())
            {
                var settings = Application.Current.Get<IWebApplication>().Settings;
                // Sets the private _runtimeEnvironment field of the web settings to Test by
                // reflection; if the field is renamed, GetField returns null and SetValue throws.
                settings.GetType().GetField("_runtimeEnvironment", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(settings, "Test");
                // What the server plug-in (update.Crm.Server) adds: the CRM application creates the sessions of queued jobs.
                Application.Current.Add((ISessionFactory)Application.Current.Get<ICrmBaseApplication>());
                host.Login();
                // The job is started with 50 as its argument and looked up in IJobManager by the
                // execution id in the answer; it must finish within ten seconds, without error.
                var id = (int)Value(host.Post("test/start-job", "[50]"), "job", "executionId");
                var job = Application.Current.Get<IJobManager>()[id];
                Assert.True(job.Wait(TimeSpan.FromSeconds(10)));
                Assert.Null(job.Error);
                Assert.Equal(JobStatus.Completed, job.Status);
            }
        }
    }
}
