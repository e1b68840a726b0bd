using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using Xunit;

namespace update.Web.Tests
{
    /// <summary>
    /// The Lyris calls of the campaign management channel (051) on 030's Lyris services, after a login as SU/crm on the core
    /// stand-in's sample data: activity AK 3 "Fair invitation" names Lyris mailing list 1001, and its execution AD 2 holds
    /// an HTML message (sender, sender name, subject); AK 1 "Invitation letter" (execution AD 1) names no mailing list.
    /// Lyris HQ is the stand-in stubs/LyrisHq at the configuration's Lyris.Host (127.0.0.1), started for each test that
    /// reaches it, with lists 1001 "Winter fair 2026" (demographics 1 City, 2 Company, 3 Country) and 1002 "Newsletter".
    /// </summary>
    public class LyrisCampaignChannelsTests
    {
        private const string FairExecution = "{\"infoAreaId\":\"AD\",\"recordId\":\"x0000000100000002\"}";
        private const string InvitationExecution = "{\"infoAreaId\":\"AD\",\"recordId\":\"x0000000100000001\"}";
        private const string FairInvitation = "{\"infoAreaId\":\"AK\",\"recordId\":\"x0000000100000003\"}";

        private static object Value(object answer, params string[] path)
        {
            foreach (var name in path)
            {
                answer = ((Dictionary<string, object>)answer)[name];
            }
            return answer;
        }

        private static string Mapping(int fieldId, string demographicId) =>
            "{\"fieldId\":" + fieldId + ",\"infoAreaId\":\"FI\"" + (demographicId == null ? "" : ",\"demographicId\":\"" + demographicId + "\"") + "}";

        [Fact]
        public void GetLyrisStateNamesTheMailingListOfTheActivityAndSuggestsANewName()
        {
            using (new LyrisHq())
            using (var host = new WebHost())
            {
                host.Login();
                var state = host.Post("campaign-management/get-lyris-state", "[" + FairExecution + "]");

                Assert.Equal("Html", Value(state, "lyrisEmailFormatType"));
                Assert.Equal("NotCreated", Value(state, "lyrisMessageStatus"));
                Assert.Equal("Winter fair 2026", Value(state, "currentMailingListName"));
                Assert.Equal(true, Value(state, "activityIsReadyForTransferToLyris"));
                Assert.Equal(new[] { "1001", "1002" }, ((object[])Value(state, "mailingLists")).Select(l => Value(l, "id")));
                Assert.Equal("CRM-Fair invitation", Value(state, "newMailingListSuggestedName"));
            }
        }

        [Fact]
        public void GetLyrisMandatoryExpandFieldsDefinitionNamesTheSenderAndTheSubject()
        {
            using (var host = new WebHost())
            {
                host.Login();
                var definition = host.Post("campaign-management/get-lyris-mandatory-expand-fields-definition", "[]");

                Assert.Equal(new object[] { 92, 111, 94 }, ((object[])Value(definition, "fields")).Select(f => Value(f, "fieldId")));
            }
        }

        [Fact]
        public void TransferActivityToLyrisCreatesTheMessageOnceAndThenUpdatesIt()
        {
            using (new LyrisHq())
            using (var host = new WebHost())
            {
                host.Login();
                var created = host.Post("campaign-management/transfer-activity-to-lyris", "[" + FairExecution + "]");
                var updated = host.Post("campaign-management/transfer-activity-to-lyris", "[" + FairExecution + "]");
                var state = host.Post("campaign-management/get-lyris-state", "[" + FairExecution + "]");

                Assert.Equal("Success", Value(created, "result"));
                Assert.Equal("Success", Value(updated, "result"));
                Assert.Equal(Value(created, "lyrisMessageId"), Value(updated, "lyrisMessageId"));
                Assert.Equal("Created", Value(state, "lyrisMessageStatus"));
                Assert.Equal("http://127.0.0.1:18117/lists/1001/messages/" + Value(created, "lyrisMessageId"), Value(state, "currentMessageUrl"));
            }
        }

        [Fact]
        public void SetLyrisEmailFormatTypeNoneMakesTheActivityNotReady()
        {
            using (new LyrisHq())
            using (var host = new WebHost())
            {
                host.Login();
                host.Send("POST", "/api/campaign-management/set-lyris-email-format-type", "application/json", "[" + FairExecution + ",\"Text\"]");
                var text = host.Post("campaign-management/get-lyris-state", "[" + FairExecution + "]");
                host.Send("POST", "/api/campaign-management/set-lyris-email-format-type", "application/json", "[" + FairExecution + ",\"None\"]");
                var none = host.Post("campaign-management/get-lyris-state", "[" + FairExecution + "]");

                Assert.Equal("Text", Value(text, "lyrisEmailFormatType"));
                Assert.Equal(true, Value(text, "activityIsReadyForTransferToLyris"));
                Assert.Equal("None", Value(none, "lyrisEmailFormatType"));
                Assert.Equal(false, Value(none, "activityIsReadyForTransferToLyris"));
            }
        }

        [Fact]
        public void GetTransferTargetGroupToLyrisOverviewFollowsTheMessageAndTheTargetGroup()
        {
            using (new LyrisHq())
            using (var host = new WebHost())
            {
                host.Login();
                var beforeTransfer = host.Post("campaign-management/get-transfer-target-group-to-lyris-overview", "[" + FairInvitation + "]");
                host.Post("campaign-management/transfer-activity-to-lyris", "[" + FairExecution + "]");
                var noTargetGroup = host.Post("campaign-management/get-transfer-target-group-to-lyris-overview", "[" + FairInvitation + "]");
                host.Post("campaign-management/create-target-group", "[" + FairInvitation + ",false]");
                var withTargetGroup = host.Post("campaign-management/get-transfer-target-group-to-lyris-overview", "[" + FairInvitation + "]");

                Assert.Equal("ActivityDoesNotExistInLyris", Value(beforeTransfer, "status"));
                Assert.Equal("NoTargetGroupEligibleToBeTransferred", Value(noTargetGroup, "status"));
                Assert.Equal("SegmentHasNotBeenCreated", Value(withTargetGroup, "status"));
                Assert.Equal(2, Value(withTargetGroup, "targetGroupEntitiesToBeTransferred"));
            }
        }

        [Fact]
        public void ATransferToDoInProgressMakesTheTransferAlreadyScheduled()
        {
            // AD 2 has a message in Lyris, and a to-do of the server's Lyris transfer job (type 23) for AK 3 (record id 4294967299) is in progress.
            using (var host = new WebHost(data =>
            {
                var records = data.Root.Element("records");
                records.Elements("record").Single(r => (string)r.Attribute("area") == "AD" && (string)r.Attribute("id") == "1-2")
                    .Add(new XElement("value", new XAttribute("field", 110), "5001"));
                records.Add(new XElement("record", new XAttribute("area", "TD"), new XAttribute("id", "9-1"),
                    new XElement("value", new XAttribute("field", 1), 9), new XElement("value", new XAttribute("field", 2), 1),
                    new XElement("value", new XAttribute("field", 18), 4), new XElement("value", new XAttribute("field", 34), "23;AK;4294967299")));
            }))
            {
                host.Login();
                Assert.Equal("AlreadyScheduled", Value(host.Post("campaign-management/get-transfer-target-group-to-lyris-overview", "[" + FairInvitation + "]"), "status"));
            }
        }

        [Fact]
        public void CrmFieldsCandidatesAreTheTextFieldsOfTheTargetGroupsContactsAndSavedOnesAreSelected()
        {
            using (var host = new WebHost())
            {
                host.Login();
                host.Post("campaign-management/create-target-group", "[" + FairInvitation + ",false]");
                host.Send("POST", "/api/campaign-management/save-crm-fields-to-be-used-as-demographics", "application/json",
                    "[[{\"fieldId\":8,\"infoAreaId\":\"FI\",\"selected\":true}]," + FairInvitation + "]");
                var fields = (object[])Value(host.Post("campaign-management/get-crm-fields-candidate-for-demographics-in-lyris", "[" + FairInvitation + "]"), "fields");

                Assert.Equal(new[] { "FI" }, fields.Select(f => Value(f, "infoAreaId")).Distinct());
                Assert.Contains(fields, f => (int)Value(f, "fieldId") == 17);
                Assert.DoesNotContain(fields, f => (int)Value(f, "fieldId") == 28);
                Assert.Equal(new object[] { 8 }, fields.Where(f => (bool)Value(f, "selected")).Select(f => Value(f, "fieldId")));
            }
        }

        [Fact]
        public void LoadCrmFieldsDemographicsMappingsFindsTheDemographicOfTheSameName()
        {
            using (new LyrisHq())
            using (var host = new WebHost())
            {
                host.Login();
                host.Send("POST", "/api/campaign-management/save-crm-fields-to-be-used-as-demographics", "application/json",
                    "[[{\"fieldId\":8,\"infoAreaId\":\"FI\",\"selected\":true},{\"fieldId\":10,\"infoAreaId\":\"FI\",\"selected\":true}]," + FairInvitation + "]");
                var plain = host.Post("campaign-management/load-crm-fields-demographics-mappings", "[" + FairInvitation + ",false]");
                var potential = host.Post("campaign-management/load-crm-fields-demographics-mappings", "[" + FairInvitation + ",true]");

                Assert.Equal(new object[] { 8, 10 }, ((object[])Value(plain, "mappings")).Select(m => Value(m, "fieldId")));
                var mappings = (object[])Value(potential, "mappings");
                Assert.Equal(new[] { "City" }, ((object[])Value(mappings[0], "potentialMappings")).Select(d => Value(d, "name")));
                Assert.Empty((object[])Value(mappings[1], "potentialMappings"));
            }
        }

        [Fact]
        public void SaveAndEnableMappingsStoresTheMappingsAndEnablesTheirDemographics()
        {
            using (new LyrisHq())
            using (var host = new WebHost())
            {
                host.Login();
                var reply = host.Post("campaign-management/save-and-enable-mappings", "[[" + Mapping(8, "1") + "," + Mapping(2, "2") + "]," + FairInvitation + "]");
                var loaded = host.Post("campaign-management/load-crm-fields-demographics-mappings", "[" + FairInvitation + ",false]");
                var fields = (object[])Value(host.Post("campaign-management/get-crm-fields-candidate-for-demographics-in-lyris", "[" + FairInvitation + "]"), "fields");

                Assert.Equal("Success", Value(reply, "result"));
                Assert.Equal(new object[] { "1", "2" }, ((object[])Value(loaded, "mappings")).Select(m => Value(m, "demographicId")));
                Assert.Equal(new object[] { 2, 8 }, fields.Where(f => (bool)Value(f, "selected")).Select(f => Value(f, "fieldId")).OrderBy(id => id));
            }
        }

        [Fact]
        public void SaveAndEnableMappingsRefusesEmptyAndDuplicateMappingsAndReportsLyrisRefusals()
        {
            using (new LyrisHq())
            using (var host = new WebHost())
            {
                host.Login();
                var empty = host.Post("campaign-management/save-and-enable-mappings", "[[" + Mapping(8, "1") + "," + Mapping(2, null) + "]," + FairInvitation + "]");
                var duplicate = host.Post("campaign-management/save-and-enable-mappings", "[[" + Mapping(8, "1") + "," + Mapping(2, "1") + "]," + FairInvitation + "]");
                var unknown = host.Post("campaign-management/save-and-enable-mappings", "[[" + Mapping(8, "99") + "]," + FairInvitation + "]");

                Assert.Equal("NotMappedFields", Value(empty, "validationResultInfo", "result"));
                Assert.Equal(new object[] { 2 }, ((object[])Value(empty, "validationResultInfo", "emptyMappings")).Select(m => Value(m, "fieldId")));
                Assert.Equal("DuplicateMappings", Value(duplicate, "validationResultInfo", "result"));
                Assert.Equal(2, ((object[])Value(duplicate, "validationResultInfo", "duplicateMappings")).Length);
                Assert.Equal("DemographicsEnableFailed", Value(unknown, "result"));
                Assert.Equal("Unknown demographic 99.", Value(unknown, "errorMessage"));
            }
        }

        [Fact]
        public void GetLyrisMailingListsListsTheAccountsMailingListsWithTheirUrls()
        {
            using (new LyrisHq())
            using (var host = new WebHost())
            {
                host.Login();
                var reply = host.Post("campaign-management/get-lyris-mailing-lists", "[]");

                Assert.Equal(true, Value(reply, "success"));
                Assert.Equal(new[] { "Winter fair 2026", "Newsletter" }, ((object[])Value(reply, "mailingLists")).Select(l => Value(l, "name")));
                Assert.Equal("http://127.0.0.1:18117/lists/1002", Value(((object[])Value(reply, "mailingLists"))[1], "url"));
            }
        }

        [Fact]
        public void TransferActivityToLyrisNeedsAMailingListAndReportsTheMessagesRefusal()
        {
            using (new LyrisHq())
            using (var host = new WebHost())
            {
                host.Login();
                var noList = host.Post("campaign-management/transfer-activity-to-lyris", "[" + InvitationExecution + "]");
                host.Post("crud/update", "[\"AD.x0000000100000002\",[{\"Field\":\"EmailFrom\",\"Value\":\"nobody\"}],null]");
                var refused = host.Post("campaign-management/transfer-activity-to-lyris", "[" + FairExecution + "]");

                Assert.Equal("NoMailingListAttached", Value(noList, "result"));
                Assert.Equal("MessageCreationError", Value(refused, "result"));
                Assert.Equal("The sender e-mail 'nobody' is not valid.", Value(refused, "errorMessage"));
                Assert.Equal("", Value(host.Post("campaign-management/get-lyris-state", "[" + FairExecution + "]"), "currentMessageId"));
            }
        }

        [Fact]
        public void AnUnreachableLyrisFailsTheRepliesButNotTheState()
        {
            using (var host = new WebHost())
            {
                host.Login();
                var lists = host.Post("campaign-management/get-lyris-mailing-lists", "[]");
                var state = host.Post("campaign-management/get-lyris-state", "[" + FairExecution + "]");

                Assert.Equal(false, Value(lists, "success"));
                Assert.StartsWith("Lyris at http://127.0.0.1:18117/API/mailing_list.html could not be reached", (string)Value(lists, "errorMessage"));
                Assert.Null(Value(state, "mailingLists"));
                Assert.Equal(true, Value(state, "activityIsReadyForTransferToLyris"));
            }
        }

        [Fact]
        public void LyrisCallsRefuseARecordThatIsNoActivity()
        {
            using (var host = new WebHost())
            {
                host.Login();
                var reply = host.Post("campaign-management/get-lyris-state", "[{\"infoAreaId\":\"FI\",\"recordId\":\"x0000000100000001\"}]");

                Assert.Equal("ArgumentException", Value(reply, "error", "type"));
            }
        }

        /// <summary>The Lyris HQ stand-in (stubs/LyrisHq) on the test configuration, from its first line until it is disposed.</summary>
        private sealed class LyrisHq : IDisposable
        {
            private readonly Process _process;

            public LyrisHq()
            {
                var directory = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
                while (directory != null && !File.Exists(Path.Combine(directory.FullName, "stubs", "LyrisHq", "LyrisHq.csproj")))
                {
                    directory = directory.Parent;
                }
                Assert.True(directory != null, "The folder stubs/LyrisHq was not found.");
                var root = directory.FullName;
                _process = Process.Start(new ProcessStartInfo("mono",
                    "\"" + Path.Combine(root, "stubs", "LyrisHq", "bin", "Debug", "LyrisHq.exe") + "\" \"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "system", "Config_0.xml") + "\"")
                {
                    UseShellExecute = false,
                    RedirectStandardOutput = true
                });
                string first = _process.StandardOutput.ReadLine();
                if (first == null || !first.StartsWith("Lyris HQ API at", StringComparison.Ordinal))
                {
                    Dispose();
                    throw new InvalidOperationException("The Lyris HQ stand-in did not start: " + first);
                }
                new Thread(() => _process.StandardOutput.ReadToEnd()) { IsBackground = true }.Start();
            }

            public void Dispose()
            {
                if (!_process.HasExited)
                {
                    _process.Kill();
                }
                _process.WaitForExit();
                _process.Dispose();
            }
        }
    }
}
