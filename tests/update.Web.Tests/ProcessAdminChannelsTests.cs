/*
 * Checks the administration, test, designer, process, workflow and record tool channels through a
 * WebHost, logging in as SU before most calls. Answers are walked with WebHost.Value, which
 * follows a path of keys and array indexes through the parsed JSON, and with WebHost.Answer for
 * methods that return a bare value. Some tests change shared state first and then read it back: a
 * log level override, the runtime environment setting, a designer connection, saved records. Each
 * test builds its own host and checks both successful answers and the exception type named in the
 * error answer.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using update.Lib.ComponentModel;
using update.Lib.Extensions;
using update.Web.Contracts;
using Xunit;
using static update.Web.Tests.WebHost;

namespace update.Web.Tests
{
    /// <summary>
    /// The web application's administration, test, designer, process and workflow channels on the sample
    /// configuration and data, after a login as SU/crm. The data file gives SU the role ADMIN: the processes under
    /// Setup (50050000) are active for it, except Database schema (50050010), which needs the role DBA.
    /// </summary>
    public class ProcessAdminChannelsTests
    {
        /// <summary>
        /// Reads error.type from an answer, i.e. the .NET exception type the channel reported.
        /// </summary>
        private static string ErrorType(object answer) => (string)Value(answer, "error", "type");

        [Fact]
        public void ProcessStatesFollowTheRolesOfTheUser()
        {
            using (var host = new WebHost())
            {
                host.Login();
                // Maps each process id to its state; ToDictionary would throw if the answer
                // repeated an id.
                var processes = ((object[])host.Post("administration/get-process-states", "{}")["processes"]).ToDictionary(p => (string)Value(p, "id"), p => (string)Value(p, "state"));
                // 50050040 lies under Setup, so SU's ADMIN role switches it on.
                Assert.Equal("On", processes["50050040"]);
                Assert.Equal("Disabled", processes["50050010"]);

                // The roles asserted by channel methods are these processes: Administration passes, Database schema does not.
                Assert.Equal(true, Answer(host, "administration/is-valid-user-name", "[\"SU\"]"));
                // An unknown user name gives false, not an error.
                Assert.Equal(false, Answer(host, "administration/is-valid-user-name", "[\"Nobody\"]"));
                // This designer method needs the Database schema process, which is disabled for
                // SU, so the call is denied.
                Assert.Equal("AccessDeniedException", ErrorType(host.Post("designer/update-database-schema", "[{}]")));
            }
        }

        [Fact]
        public void SystemInfoListsThePlugInsAndTheSessions()
        {
            using (var host = new WebHost())
            {
                host.Login();
                var info = host.Post("administration/get-system-info", "[{\"UserName\":\"SU\"}]");
                // The plug-ins come in this exact order.
                Assert.Equal(new object[] { "update.Web.Base.Channels", "update.Configuration", "update.Crm", "update.Crm.Application", "update.Web" },
                    ((object[])info["plugIns"]).Select(p => Value(p, "name")).ToArray());
                // The host's one login is the only session.
                Assert.Equal(1, info["numberOfSessions"]);
                Assert.Equal("ADMIN", Value(info, "roles", 0, "roleId"));
                // Asking for another user reads that user's rep name and user group instead of the
                // caller's.
                var other = host.Post("administration/get-system-info", "[{\"UserName\":\"MH\"}]");
                Assert.Equal(new object[] { "Maria Huber", "10" }, new[] { other["repName"], other["userGroup"] });
                // A user name without a record gives RecordNotFoundException.
                Assert.Equal("RecordNotFoundException", ErrorType(host.Post("administration/get-system-info", "[{\"UserName\":\"Nobody\"}]")));
            }
        }

        [Fact]
        public void LogLevelIsOverriddenAndTheLogTailRead()
        {
            using (var host = new WebHost())
            {
                host.Login();
                // Debug level makes the channel log a Channel.Executing line per call, so the tail
                // read next contains the line of its own call.
                host.Post("administration/override-log-level", "[\"Debug\"]");
                // ac text/plain makes the method answer with the plain text of the last 4000 bytes
                // of the log.
                var tail = host.Send("POST", "/api/administration", "application/json",
                    "{\"n\":\"AdministrationChannel.GetLogFileTail\",\"ac\":\"text/plain\",\"ps\":[{\"n\":\"numberOfBytesFromEnd\",\"v\":4000}]}");
                Assert.Contains("Channel.Executing(AdministrationChannel.GetLogFileTail)", tail);

                host.Post("administration/restore-log-level", "{}");
                host.Post("administration/get-enable-profiling", "{}");
                var after = host.Send("POST", "/api/administration", "application/json",
                    "{\"n\":\"AdministrationChannel.GetLogFileTail\",\"ac\":\"text/plain\",\"ps\":[{\"n\":\"numberOfBytesFromEnd\",\"v\":4000}]}");
                // After restore-log-level the Executing line of the later call is no longer
                // written, so it is missing from the tail.
                Assert.DoesNotContain("Channel.Executing(AdministrationChannel.GetEnableProfiling)", after);
            }
        }

        [Fact]
        public void TestChannelAnswersOnlyInTheTestEnvironment()
        {
            using (var host = new WebHost())
            {
                // Before the environment is set, the test channel refuses every call, even without
                // a login.
                Assert.Equal("Access denied", Value(host.Post("test/echo", "[\"hello\"]"), "error", "message"));

                // What web.config's appSetting RuntimeEnvironment=Test gives the application's settings.
                var settings = Application.Current.Get<IWebApplication>().Settings;
                // Writes the private field of the application's settings object through
                // reflection; the settings object is reached through Application.Current.
                settings.GetType().GetField("_runtimeEnvironment", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(settings, "Test");
                // Echo answers with its argument, and throw turns its argument into the error
                // message.
                Assert.Equal("hello", host.Post("test/echo", "[\"hello\"]")["echo"]);
                Assert.Equal("boom", Value(host.Post("test/throw", "[\"boom\"]"), "error", "message"));

                // An asynchronous operation is polled through the process channel (a signed-in user's) until it completes.
                host.Login();
                // The async call answers at once with a $process id instead of its result.
                var process = (string)Value(host.Post("test/async", "[100]"), "$process", "id");
                Dictionary<string, object> state;
                // Polls until an answer has no pending key; the loop has no other exit.
                do
                {
                    state = host.Post("async-process/get-async-result", "[\"" + process + "\", false]");
                }
                while (state.ContainsKey("pending"));
                // The final state reports complete as true.
                Assert.Equal(true, state["complete"]);
                // An unknown process id gives an empty body, not an error.
                Assert.Equal(string.Empty, host.Send("POST", "/api/async-process/get-async-result", "application/json", "[\"unknown\", false]"));
            }
        }

        [Fact]
        public void DesignerReceivesTheUnitChangesOfItsVertical()
        {
            using (var host = new WebHost())
            {
                host.Login();
                // A unit change sent before designer/connect fails with InvalidOperationException.
                Assert.Equal("InvalidOperationException", ErrorType(host.Post("designer/unit-change", "[{\"Operation\":\"Update\",\"UnitType\":\"Query\",\"UnitName\":\"Companies\",\"Vertical\":\"None\"}]")));

                // Connect registers the caller as designer and answers with its user name.
                Assert.Equal("SU", host.Post("designer/connect", "{}")["userName"]);
                host.Post("designer/unit-change", "[{\"Operation\":\"Update\",\"UnitType\":\"Query\",\"UnitName\":\"Companies\",\"Vertical\":\"None\"}]");
                // This change is for vertical Bb, so the connected designer does not receive it.
                host.Post("designer/unit-change", "[{\"Operation\":\"Update\",\"UnitType\":\"Query\",\"UnitName\":\"Other\",\"Vertical\":\"Bb\"}]");
                // Waits up to one second and gets only the Companies change of vertical None.
                var changes = (object[])Answer(host, "designer/wait-for-unit-change", "[\"00:00:01\"]");
                Assert.Equal("Companies", Value(changes.Single(), "unitName"));
                // A second short wait finds nothing: the first wait took the pending change.
                Assert.Empty((object[])Answer(host, "designer/wait-for-unit-change", "[\"00:00:00.300\"]"));
            }
        }

        [Fact]
        public void ProcessAndItsGraphAreReadFromTheConfiguration()
        {
            using (var host = new WebHost())
            {
                host.Login();
                Assert.Equal("SampleStep", Value(host.Post("process/get-process", "[\"SampleProcess\"]"), "process", "stepName"));
                var graph = host.Post("process/get-process-graph", "[\"SampleProcess\"]");
                // The graph's data entries are read in the parsed dictionary's order: the process,
                // then its step.
                Assert.Equal(new object[] { "SampleProcess", "SampleStep" }, ((Dictionary<string, object>)graph["data"]).Values.Select(v => Value(v, "name")).ToArray());
                Assert.Equal("Sample step", Value(host.Post("process/get-step", "[\"SampleStep\"]"), "step", "description"));
                // An unknown process gives an empty body instead of an error.
                Assert.Equal(string.Empty, host.Send("POST", "/api/process/get-process", "application/json", "[\"NoSuchProcess\"]"));
            }
        }

        [Fact]
        public void WorkflowHandsItsParametersBackAndListsAfterwards()
        {
            using (var host = new WebHost())
            {
                host.Login();
                // The workflow's response hands the given City parameter value back.
                var response = host.Post("workflow/execute", "[{\"Name\":\"wf1\",\"Parameters\":[{\"Name\":\"City\",\"Values\":[\"Vienna\"]}]}]");
                Assert.Equal("Vienna", Value(response, "executeWorkflowResponse", "parameters", 0, "values", 0));

                var list = host.Post("workflow/get-list", "[{\"Workflow\":{\"Name\":\"wf1\"},\"InfoAreaId\":\"FI\",\"MaxRows\":5}]");
                // Listing FI with the workflow gives both sample companies, within MaxRows 5.
                Assert.Equal(2, Value(list, "list", "numberOfRows"));
            }
        }

        /// <summary>
        /// UIDs of the two sample companies, written as JSON to be spliced into requests.
        /// </summary>
        private const string Acme = "{\"infoAreaId\":\"FI\",\"recordId\":\"x0000000100000001\"}";
        private const string Nordwind = "{\"infoAreaId\":\"FI\",\"recordId\":\"x0000000100000002\"}";

        [Fact]
        public void PlausibilityTriggersReportEmptyMustFields()
        {
            using (var host = new WebHost())
            {
                host.Login();
                // A new FI record with only City set gets a message that the must field Company is
                // empty.
                var messages = host.Post("triggers/execute", "[{\"infoAreaId\":\"FI\"}, {\"Fields\":[{\"Field\":\"City\",\"Value\":\"Graz\"}]}]");
                Assert.Equal("The field 'Company' must not be empty.", Value(messages, "messages", 0, "text"));
                // The existing company with no changed fields gets no messages.
                Assert.Empty((object[])host.Post("triggers/execute", "[" + Acme + ", {}]")["messages"]);
                // A uid without info area gives ArgumentException.
                Assert.Equal("ArgumentException", ErrorType(host.Post("triggers/execute", "[{}, {}]")));
            }
        }

        [Fact]
        public void BulkEditOffersTheEditableFieldsWithTheCommonValues()
        {
            using (var host = new WebHost())
            {
                host.Login();
                const string view = "[{\"FieldGroupName\":\"FI\",\"FieldControlType\":\"Edit\",\"Uids\":[" + Acme + "," + Nordwind + "]}]";
                var before = host.Post("bulk-edit/get-bulk-edit-view", view);
                // Field group FI offers fields 2, 8 and 5 for editing.
                Assert.Equal(new object[] { 2, 8, 5 }, (object[])before["fieldIds"]);
                // The two companies share no value yet, so no common values are offered.
                Assert.Empty((Dictionary<string, object>)before["values"]);

                host.Send("POST", "/api/bulk-edit/save", "application/json", "[{\"Uids\":[" + Acme + "," + Nordwind + "],\"Values\":{\"City\":\"Graz\"}}]");
                // After saving City on both records, field 8 has the common value Graz, so field 8
                // is City here.
                Assert.Equal("Graz", Value(host.Post("bulk-edit/get-bulk-edit-view", view), "values", "8"));
                // An unknown field group gives ArgumentNullException.
                Assert.Equal("ArgumentNullException", ErrorType(host.Post("bulk-edit/get-bulk-edit-view", "[{\"FieldGroupName\":\"NoSuch\",\"FieldControlType\":\"Edit\"}]")));
            }
        }

        [Fact]
        public void MatchupFindsCandidatesAndCompletesOrCreates()
        {
            using (var host = new WebHost())
            {
                host.Login();
                var matches = host.Post("matchup/find-matches", "[{\"InfoAreaId\":\"FI\",\"Filters\":[{\"InfoAreaId\":\"FI\",\"FieldId\":8,\"Value\":\"Hamburg\"}],\"MaxRows\":5}]");
                // Exactly one company has City (field 8) Hamburg.
                Assert.Equal(1, Value(matches, "list", "numberOfRows"));

                // ComplementExisting writes field 8 and field 18 into the existing company.
                host.Post("matchup/execute", "[{\"Operation\":\"ComplementExisting\",\"ExistingUid\":" + Nordwind + ",\"Fields\":[{\"FieldId\":8,\"Value\":\"Bremen\"},{\"FieldId\":18,\"Value\":\"nordwind.example\"}]}]");
                var read = host.Post("crud/read", "{\"uid\":" + Nordwind + ",\"fields\":[\"City\",\"Internet\"]}");
                // The city keeps its earlier value, while field 18 takes the given one.
                Assert.Equal("Hamburg", Value(read, "businessObject", "values", "8"));
                Assert.Equal("nordwind.example", Value(read, "businessObject", "values", "18"));

                // UpdateNew creates a new record from the existing one and the given fields.
                var created = host.Post("matchup/execute", "[{\"Operation\":\"UpdateNew\",\"ExistingUid\":" + Nordwind + ",\"Fields\":[{\"FieldId\":2,\"Value\":\"Nordwind Nord\"},{\"FieldId\":8,\"Value\":\"Kiel\"}]}]");
                // The new record has Hamburg in field 8, not the given Kiel, and gets the next
                // record id x0000000100000003.
                Assert.Equal("Hamburg", Value(created, "businessObject", "values", "8"));
                Assert.Equal("x0000000100000003", Value(created, "businessObject", "uid", "recordId"));
                // GoToExisting without an ExistingUid gives ArgumentException.
                Assert.Equal("ArgumentException", ErrorType(host.Post("matchup/execute", "[{\"Operation\":\"GoToExisting\"}]")));
            }
        }

        [Fact]
        public void AddressCheckSuggestsTheCitiesOfPostcodeOrName()
        {
            using (var host = new WebHost())
            {
                host.Login();
                // The address check of FI uses fields 7 and 8, i.e. ZipCode and City in the
                // requests below.
                Assert.Equal(new object[] { 7, 8 }, (object[])Answer(host, "data-quality/get-address-check-fields", "[\"FI\"]"));
                var found = host.Post("data-quality/find-address", "[{\"infoAreaId\":\"FI\"}, [{\"Field\":\"ZipCode\",\"Value\":\"5020\"},{\"Field\":\"City\",\"Value\":\"Salzburg\"}]]");
                // Postcode and city that belong together make the first suggested address score
                // 100.
                Assert.Equal(100, Value(found, "result", "addresses", 0, "score"));
                var wrong = host.Post("data-quality/find-address", "[" + Acme + ", [{\"Field\":\"ZipCode\",\"Value\":\"5020\"}]]");
                // With the company's stored values and only a postcode, two cities are suggested;
                // sorting makes the order-free check possible.
                Assert.Equal(new object[] { "Salzburg", "Vienna" }, ((object[])Value(wrong, "result", "addresses")).Select(a => Value(a, "fields", 1, "value")).OrderBy(city => city).ToArray());
                // Each of the two only partly matching addresses scores 50.
                Assert.All((object[])Value(wrong, "result", "addresses"), a => Assert.Equal(50, Value(a, "score")));
            }
        }

        [Fact]
        public void BusinessObjectsAreMatchedCopiedAndMerged()
        {
            using (var host = new WebHost())
            {
                host.Login();
                // Each statement is tested against the first company: true for the City='Vienna'
                // statement, false for the City='Hamburg' one.
                Assert.Equal(new object[] { true, false }, (object[])Answer(host, "business-objects/match",
                    "[" + Acme + ", [\"select (Company) from (FI) where (City='Vienna')\", \"select (Company) from (FI) where (City='Hamburg')\"]]"));
                // Copies the first company into a new FI record with no options and reads the
                // copy's Company field (field 2).
                var copy = host.Post("business-objects/copy", "[" + Acme + ", \"FI\", {}]");
                Assert.Equal("Acme Trading", Value(host.Post("crud/read", "{\"uid\":" + WebHost_Uid(copy) + ",\"fields\":[\"Company\"]}"), "businessObject", "values", "2"));

                // The merge of the first company into the second lists the differing Company
                // values as a conflict, source before target.
                var merge = host.Post("record-merge/create", "[" + Acme + "," + Nordwind + "]");
                Assert.Equal("Acme Trading", Value(merge, "conflicts", 0, "fields", 0, "source", "value"));
                Assert.Equal("Nordwind Logistics", Value(merge, "conflicts", 0, "fields", 0, "target", "value"));
                // The destination of the merge is the second uid of the request.
                Assert.Equal("x0000000100000002", Value(merge, "destination", "recordId"));
            }
        }

        [Fact]
        public void BuyingCenterNamesTheRoleGroupsOfTheConfiguration()
        {
            using (var host = new WebHost())
            {
                host.Login();
                var groups = host.Post("buying-center/get-missing-role-groups", "[\"Opportunity\"]");
                Assert.Equal("Decision", Value(groups, "roleGroups", 0, "name"));
                // An unknown name answers with the literal text null.
                Assert.Equal("null", host.Send("POST", "/api/buying-center/get-missing-role-groups", "application/json", "[\"Unknown\"]"));
                // An empty name gives ArgumentException.
                Assert.Equal("ArgumentException", ErrorType(host.Post("buying-center/get-missing-role-groups", "[\"\"]")));
            }
        }

        /// <summary>
        /// Builds the copy's FI uid JSON from its destinationUid record id; the info area is always
        /// FI.
        /// </summary>
        private static string WebHost_Uid(Dictionary<string, object> copy) =>
            "{\"infoAreaId\":\"FI\",\"recordId\":\"" + Value(copy, "destinationUid", "recordId") + "\"}";
    }
}
