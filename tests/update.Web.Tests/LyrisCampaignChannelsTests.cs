/*
 * Tests of the campaign management channel's Lyris calls, each in its own WebHost after a login.
 * Most tests start the LyrisHq program first so the server's Lyris requests reach it; without it,
 * Lyris is unreachable. Calls pass a JSON array of positional arguments, mostly the uid of the
 * activity AK or of its execution AD. Steps within a test depend on their order: a message is
 * transferred, a target group is created, and then a segment is created, before a transfer can be
 * scheduled or run. The transfer job is called through Operations in the user's session. LyrisHq
 * is disposed after the host, since the using statements unwind in reverse.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using update.Crm.Contracts;
using update.Crm.Contracts.CampaignManagement.Lyris;
using update.Crm.Contracts.Services;
using update.Lib.ComponentModel;
using update.Lib.Extensions;
using Xunit;
using static update.Web.Tests.WebHost;

namespace update.Web.Tests
{
    /// <summary>
    /// The Lyris calls of the campaign management channel (update.Web) on update.Crm.Application's Lyris services, after a login as SU/crm on the core
    /// stand-in's sample data: activity AK 3 "Fair invitation" names Lyris mailing list 1001, and its execution AD 2 holds
    /// an HTML message (sender, sender name, subject); AK 1 "Invitation letter" (execution AD 1) names no mailing list.
    /// Lyris HQ is the stand-in stubs/LyrisHq at the configuration's Lyris.Host (127.0.0.1), started for each test that
    /// reaches it, with lists 1001 "Winter fair 2026" (demographics 1 City, 2 Company, 3 Country) and 1002 "Newsletter".
    /// </summary>
    public class LyrisCampaignChannelsTests
    {
        /// <summary>
        /// Uids written as JSON objects, to be pasted into argument arrays. FairExecution is the
        /// execution of FairInvitation, and InvitationExecution belongs to the activity without a
        /// mailing list.
        /// </summary>
        private const string FairExecution = "{\"infoAreaId\":\"AD\",\"recordId\":\"x0000000100000002\"}";
        private const string InvitationExecution = "{\"infoAreaId\":\"AD\",\"recordId\":\"x0000000100000001\"}";
        private const string FairInvitation = "{\"infoAreaId\":\"AK\",\"recordId\":\"x0000000100000003\"}";

        /// <summary>
        /// This maps one FI field. A null demographicId leaves the key out, which the channel
        /// reports as an unmapped field.
        /// </summary>
        private static string Mapping(int fieldId, string demographicId) =>
            "{\"fieldId\":" + fieldId + ",\"infoAreaId\":\"FI\"" + (demographicId == null ? "" : ",\"demographicId\":\"" + demographicId + "\"") + "}";

        [Fact]
        public void GetLyrisStateNamesTheMailingListOfTheActivityAndSuggestsANewName()
        {
            using (new LyrisHq())
            using (var host = new WebHost())
            {
                host.Login();
                // The state mixes CRM data (format, readiness, name) with what Lyris answers (the
                // mailing lists, the list's name).
                var state = host.Post("campaign-management/get-lyris-state", "[" + FairExecution + "]");

                Assert.Equal("Html", Value(state, "lyrisEmailFormatType"));
                Assert.Equal("NotCreated", Value(state, "lyrisMessageStatus"));
                Assert.Equal("Winter fair 2026", Value(state, "currentMailingListName"));
                Assert.Equal(true, Value(state, "activityIsReadyForTransferToLyris"));
                Assert.Equal(new[] { "1001", "1002" }, ((object[])Value(state, "mailingLists")).Select(l => Value(l, "id")));
                // The suggested name puts CRM- before the activity's name.
                Assert.Equal("CRM-Fair invitation", Value(state, "newMailingListSuggestedName"));
            }
        }

        [Fact]
        public void GetLyrisMandatoryExpandFieldsDefinitionNamesTheSenderAndTheSubject()
        {
            using (var host = new WebHost())
            {
                host.Login();
                // This call needs no Lyris, so no LyrisHq is started.
                var definition = host.Post("campaign-management/get-lyris-mandatory-expand-fields-definition", "[]");

                // The three mandatory fields come back in the order 92, 111, 94.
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
                // The second transfer finds the message id that the first one stored on the
                // execution and updates that message, so both answers carry the same id.
                var updated = host.Post("campaign-management/transfer-activity-to-lyris", "[" + FairExecution + "]");
                var state = host.Post("campaign-management/get-lyris-state", "[" + FairExecution + "]");

                Assert.Equal("Success", Value(created, "result"));
                Assert.Equal("Success", Value(updated, "result"));
                Assert.Equal(Value(created, "lyrisMessageId"), Value(updated, "lyrisMessageId"));
                Assert.Equal("Created", Value(state, "lyrisMessageStatus"));
                // The message URL is built from the configured Lyris address, the mailing list
                // 1001 and the message id.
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
                // Send is used because the setter's answer is not read. The format is passed by
                // its name as a string.
                host.Send("POST", "/api/campaign-management/set-lyris-email-format-type", "application/json", "[" + FairExecution + ",\"Text\"]");
                var text = host.Post("campaign-management/get-lyris-state", "[" + FairExecution + "]");
                host.Send("POST", "/api/campaign-management/set-lyris-email-format-type", "application/json", "[" + FairExecution + ",\"None\"]");
                var none = host.Post("campaign-management/get-lyris-state", "[" + FairExecution + "]");

                Assert.Equal("Text", Value(text, "lyrisEmailFormatType"));
                // Text still counts as ready for transfer; after None the activity is not ready.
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
                // Each step moves the overview to its next status: first no message, then a
                // message but no target group, then a target group of two entities but no segment.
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
                // Field 110 of AD 2 gets a message id, so the activity counts as being in Lyris
                // without any Lyris call. For that reason no LyrisHq is started here.
                var records = data.Root.Element("records");
                records.Elements("record").Single(r => (string)r.Attribute("area") == "AD" && (string)r.Attribute("id") == "1-2")
                    .Add(new XElement("value", new XAttribute("field", 110), "5001"));
                // The to-do 9-1 carries the transfer job's parameter for AK 3, and its field 18 is
                // set to 4.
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
                // The target group gives the activity the contacts whose fields are offered. Field
                // 8 is then saved as selected.
                host.Post("campaign-management/create-target-group", "[" + FairInvitation + ",false]");
                host.Send("POST", "/api/campaign-management/save-crm-fields-to-be-used-as-demographics", "application/json",
                    "[[{\"fieldId\":8,\"infoAreaId\":\"FI\",\"selected\":true}]," + FairInvitation + "]");
                var fields = (object[])Value(host.Post("campaign-management/get-crm-fields-candidate-for-demographics-in-lyris", "[" + FairInvitation + "]"), "fields");

                // All candidates are FI fields. Field 17 is among them, and the revenue field 28
                // is not.
                Assert.Equal(new[] { "FI" }, fields.Select(f => Value(f, "infoAreaId")).Distinct());
                Assert.Contains(fields, f => (int)Value(f, "fieldId") == 17);
                Assert.DoesNotContain(fields, f => (int)Value(f, "fieldId") == 28);
                // Only the saved field 8 is marked selected.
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
                // false answers only the saved fields. true also lists, for each of them, the
                // demographics of the mailing list that share the field's name.
                var plain = host.Post("campaign-management/load-crm-fields-demographics-mappings", "[" + FairInvitation + ",false]");
                var potential = host.Post("campaign-management/load-crm-fields-demographics-mappings", "[" + FairInvitation + ",true]");

                Assert.Equal(new object[] { 8, 10 }, ((object[])Value(plain, "mappings")).Select(m => Value(m, "fieldId")));
                var mappings = (object[])Value(potential, "mappings");
                // Field 8, the city, matches the demographic City, and field 10 matches none.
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
                // Field 8 goes to demographic 1, and field 2 to demographic 2.
                var reply = host.Post("campaign-management/save-and-enable-mappings", "[[" + Mapping(8, "1") + "," + Mapping(2, "2") + "]," + FairInvitation + "]");
                var loaded = host.Post("campaign-management/load-crm-fields-demographics-mappings", "[" + FairInvitation + ",false]");
                var fields = (object[])Value(host.Post("campaign-management/get-crm-fields-candidate-for-demographics-in-lyris", "[" + FairInvitation + "]"), "fields");

                Assert.Equal("Success", Value(reply, "result"));
                Assert.Equal(new object[] { "1", "2" }, ((object[])Value(loaded, "mappings")).Select(m => Value(m, "demographicId")));
                // Saving the mappings also selects their fields, compared here sorted by id.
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
                // Three refusals in turn: a mapping without a demographic, two fields on the same
                // demographic 1, and demographic 99, which Lyris does not know.
                var empty = host.Post("campaign-management/save-and-enable-mappings", "[[" + Mapping(8, "1") + "," + Mapping(2, null) + "]," + FairInvitation + "]");
                var duplicate = host.Post("campaign-management/save-and-enable-mappings", "[[" + Mapping(8, "1") + "," + Mapping(2, "1") + "]," + FairInvitation + "]");
                var unknown = host.Post("campaign-management/save-and-enable-mappings", "[[" + Mapping(8, "99") + "]," + FairInvitation + "]");

                Assert.Equal("NotMappedFields", Value(empty, "validationResultInfo", "result"));
                // Only the field without a demographic is listed as empty.
                Assert.Equal(new object[] { 2 }, ((object[])Value(empty, "validationResultInfo", "emptyMappings")).Select(m => Value(m, "fieldId")));
                Assert.Equal("DuplicateMappings", Value(duplicate, "validationResultInfo", "result"));
                // Both mappings that share demographic 1 are listed.
                Assert.Equal(2, ((object[])Value(duplicate, "validationResultInfo", "duplicateMappings")).Length);
                // This mapping passes the validation, so the failure comes from Lyris when it
                // enables the demographic, and its message is handed on.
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
                // The lists come back in the order Lyris gives them, each with its own URL built
                // from its id.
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
                // The first activity names no mailing list, so nothing is sent to Lyris.
                var noList = host.Post("campaign-management/transfer-activity-to-lyris", "[" + InvitationExecution + "]");
                // The sender address of AD 2 is changed to a text that Lyris refuses.
                host.Post("crud/update", "[\"AD.x0000000100000002\",[{\"Field\":\"EmailFrom\",\"Value\":\"nobody\"}],null]");
                var refused = host.Post("campaign-management/transfer-activity-to-lyris", "[" + FairExecution + "]");

                Assert.Equal("NoMailingListAttached", Value(noList, "result"));
                Assert.Equal("MessageCreationError", Value(refused, "result"));
                Assert.Equal("The sender e-mail 'nobody' is not valid.", Value(refused, "errorMessage"));
                // A refused creation keeps no message id on the execution.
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

                // Without LyrisHq, the list call reports the failed connection inside its answer
                // instead of throwing.
                Assert.Equal(false, Value(lists, "success"));
                Assert.StartsWith("Lyris at http://127.0.0.1:18117/API/mailing_list.html could not be reached", (string)Value(lists, "errorMessage"));
                // The state is still built from CRM data: it has no mailing lists but stays ready
                // for transfer.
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

                // A company's uid is not an activity, so the channel answers with an
                // ArgumentException error.
                Assert.Equal("ArgumentException", Value(reply, "error", "type"));
            }
        }

        /// <summary>
        /// The activity without a mailing list, as a JSON uid.
        /// </summary>
        private const string InvitationActivity = "{\"infoAreaId\":\"AK\",\"recordId\":\"x0000000100000001\"}";

        /// <summary>Calls the Lyris operations in the user's session, as the server's Lyris transfer job (type 23) does for its to-do.</summary>
        private static T Operations<T>(WebHost host, Func<ILyrisOperationsService, T> call)
        {
            // Like Kpi in the KPI tests, but this reaches ILyrisOperationsService directly and
            // returns its typed results rather than JSON.
            using (Session.EnsureScope(host.SessionId))
            using (Operation.CreateScope(Session.Current))
            {
                return call(Operation.Current.Get<ILyrisOperationsService>());
            }
        }

        /// <summary>
        /// The same activity as FairInvitation, built as a RecordUid for the direct service calls.
        /// </summary>
        private static RecordUid FairInvitationUid => RecordUid.From("AK", RecordId.FromStatNoSeqNo(1, 3));

        [Fact]
        public void GetLyrisMailingListByIdFindsTheListAndNamesAnUnknownOne()
        {
            using (new LyrisHq())
            using (var host = new WebHost())
            {
                host.Login();
                var found = host.Post("campaign-management/get-lyris-mailing-list-by-id", "[\"1002\"]");
                var unknown = host.Post("campaign-management/get-lyris-mailing-list-by-id", "[\"999\"]");

                Assert.Equal("Newsletter", Value(found, "mailingList", "name"));
                Assert.Equal("http://127.0.0.1:18117/lists/1002", Value(found, "mailingList", "url"));
                // An unknown id answers success false with a message that names it, not with an
                // error.
                Assert.Equal(false, Value(unknown, "success"));
                Assert.Equal("Lyris has no mailing list '999'.", Value(unknown, "errorMessage"));
            }
        }

        [Fact]
        public void CreateLyrisMailingListAddsAListAndRefusesANameInUse()
        {
            using (new LyrisHq())
            using (var host = new WebHost())
            {
                host.Login();
                var created = host.Post("campaign-management/create-lyris-mailing-list", "[\"Spring mailing 2027\"]");
                // Names are compared regardless of case, so this name matches the existing list
                // 1001.
                var taken = host.Post("campaign-management/create-lyris-mailing-list", "[\"winter FAIR 2026\"]");
                var lists = (object[])Value(host.Post("campaign-management/get-lyris-mailing-lists", "[]"), "mailingLists");

                Assert.Equal(true, Value(created, "success"));
                // The new list's id from the answer is looked up among the lists read back
                // afterwards.
                Assert.Equal("Spring mailing 2027", lists.Where(l => (string)Value(l, "id") == (string)Value(created, "mailingListId")).Select(l => Value(l, "name")).Single());
                Assert.Equal(false, Value(taken, "success"));
                Assert.Equal("A mailing list named 'winter FAIR 2026' exists already.", Value(taken, "errorMessage"));
            }
        }

        [Fact]
        public void GetLyrisMessageUrlInfoNeedsTheMessageInTheMailingList()
        {
            using (new LyrisHq())
            using (var host = new WebHost())
            {
                host.Login();
                var messageId = (string)Value(host.Post("campaign-management/transfer-activity-to-lyris", "[" + FairExecution + "]"), "lyrisMessageId");
                var info = host.Post("campaign-management/get-lyris-message-url-info", "[\"" + messageId + "\",\"1001\"]");
                var otherList = host.Post("campaign-management/get-lyris-message-url-info", "[\"" + messageId + "\",\"1002\"]");

                Assert.Equal("http://127.0.0.1:18117/lists/1001/messages/" + messageId, Value(info, "url"));
                // The message exists in list 1001 only. Asked for under 1002, the call answers an
                // error that names the message.
                Assert.Equal("Unknown message " + messageId + ".", Value(otherList, "error", "message"));
            }
        }

        [Fact]
        public void NewLyrisDemographicInfoFollowsTheFieldAndCreateLyrisDemographicAddsIt()
        {
            using (new LyrisHq())
            using (var host = new WebHost())
            {
                host.Login();
                // The suggested demographic takes its name and type from the mapped field, and the
                // mailing list from the activity.
                var city = host.Post("campaign-management/get-new-lyris-demographic-info", "[" + FairInvitation + "," + Mapping(8, null) + "]");
                var country = host.Post("campaign-management/get-new-lyris-demographic-info", "[" + FairInvitation + "," + Mapping(5, null) + "]");
                // The demographic is created directly on list 1001, with no activity involved.
                var created = host.Post("campaign-management/create-lyris-demographic", "[{\"name\":\"Street\",\"type\":3,\"mailingListId\":\"1001\",\"enabled\":true}]");

                Assert.Equal(new object[] { "City", 3, "Winter fair 2026" }, new[] { Value(city, "name"), Value(city, "type"), Value(city, "mailingListName") });
                // Field 8 allows types 3 and 4, and field 5 allows types 1 and 2.
                Assert.Equal(new object[] { 3, 4 }, (object[])Value(city, "allowedTypes"));
                Assert.Equal(new object[] { 1, 2 }, (object[])Value(country, "allowedTypes"));
                Assert.Equal(true, Value(created, "success"));
                Assert.Equal("Street", Value(created, "demographicName"));
            }
        }

        [Fact]
        public void LyrisDemographicsNeedAMailingListAndAFreeNameAndSelectListsTheirOptions()
        {
            using (new LyrisHq())
            using (var host = new WebHost())
            {
                host.Login();
                // The activity without a mailing list makes the info call throw
                // InvalidOperationException.
                var noList = host.Post("campaign-management/get-new-lyris-demographic-info", "[" + InvitationActivity + "," + Mapping(8, null) + "]");
                // City already exists in list 1001.
                var taken = host.Post("campaign-management/create-lyris-demographic", "[{\"name\":\"City\",\"type\":3,\"mailingListId\":\"1001\"}]");
                // Type 1 is given no options, which Lyris refuses.
                var noOptions = host.Post("campaign-management/create-lyris-demographic", "[{\"name\":\"Rating\",\"type\":1,\"mailingListId\":\"1001\"}]");

                Assert.Equal("InvalidOperationException", Value(noList, "error", "type"));
                Assert.Equal("A demographic named 'City' exists already.", Value(taken, "errorMessage"));
                Assert.Equal("The demographic 'Rating' needs options.", Value(noOptions, "errorMessage"));
            }
        }

        [Fact]
        public void CreateLyrisSegmentKeepsTheSegmentOnTheExecutionAndGetLyrisSegmentFindsIt()
        {
            using (new LyrisHq())
            using (var host = new WebHost())
            {
                host.Login();
                var none = host.Post("campaign-management/get-lyris-segment", "[" + FairInvitation + "]");
                var created = host.Post("campaign-management/create-lyris-segment", "[" + FairInvitation + "]");
                // The segment's create date is written as a script date (new Date(...)), so the answer is read as text.
                var segment = host.Send("POST", "/api/campaign-management/get-lyris-segment", "application/json", "[" + FairInvitation + "]");

                Assert.Equal("NoSegmentAttachedToActivity", Value(none, "result"));
                Assert.Equal("Success", Value(created, "result"));
                // The segment's name joins the activity's name with a number in brackets.
                Assert.Equal("Fair invitation (4294967298)", Value(created, "segmentName"));
                // get-segment-id answers the bare id as a JSON string, hence the surrounding
                // quotes.
                Assert.Equal("\"" + Value(created, "segmentId") + "\"", host.Send("POST", "/api/campaign-management/get-segment-id", "application/json", "[" + FairExecution + "]"));
                Assert.StartsWith("{\"result\":\"Success\",\"segment\":{\"id\":\"" + Value(created, "segmentId") + "\"", segment);
                Assert.Contains("\"url\":\"http://127.0.0.1:18117/lists/1001/segments/" + Value(created, "segmentId") + "\"", segment);
            }
        }

        [Fact]
        public void CreateLyrisSegmentNeedsTheActivityExecutionDemographicOfTheMailingList()
        {
            using (new LyrisHq())
            using (var host = new WebHost())
            {
                host.Login();
                var noList = host.Post("campaign-management/create-lyris-segment", "[" + InvitationActivity + "]");
                // The activity is moved to list 1002, which has no enabled demographic 5, so the
                // segment fails for this second cause.
                host.Post("crud/update", "[\"AK.x0000000100000003\",[{\"Field\":\"LyrisMailingListId\",\"Value\":\"1002\"}],null]");
                var noDemographic = host.Post("campaign-management/create-lyris-segment", "[" + FairInvitation + "]");

                Assert.Equal("CouldNotRetrieveActivityExecutionDemographic", Value(noList, "result"));
                Assert.Equal("CouldNotRetrieveActivityExecutionDemographic", Value(noDemographic, "result"));
                Assert.Equal("Mailing list 1002 has no enabled demographic 5.", Value(noDemographic, "errorMessage"));
                // Neither failure leaves a segment on the activity.
                Assert.Equal("NoSegmentAttachedToActivity", Value(host.Post("campaign-management/get-lyris-segment", "[" + FairInvitation + "]"), "result"));
            }
        }

        [Fact]
        public void ScheduleTransferTargetGroupToLyrisAddsATransferToDoForTheServerOnce()
        {
            using (new LyrisHq())
            using (var host = new WebHost())
            {
                host.Login();
                // Before the message exists, the schedule is refused, and the message carries the
                // overview's status.
                var tooEarly = host.Post("campaign-management/schedule-transfer-target-group-to-lyris", "[" + FairInvitation + "]");
                host.Post("campaign-management/transfer-activity-to-lyris", "[" + FairExecution + "]");
                host.Post("campaign-management/create-target-group", "[" + FairInvitation + ",false]");
                host.Post("campaign-management/create-lyris-segment", "[" + FairInvitation + "]");
                // After the message, the target group and the segment, the schedule adds a to-do.
                // The second attempt sees that to-do and is refused as AlreadyScheduled.
                var scheduled = host.Post("campaign-management/schedule-transfer-target-group-to-lyris", "[" + FairInvitation + "]");
                var again = host.Post("campaign-management/schedule-transfer-target-group-to-lyris", "[" + FairInvitation + "]");
                // The to-do's uid is serialized back into JSON so it can be read with crud/read.
                var todo = host.Post("crud/read", "{\"uid\":" + new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(Value(scheduled, "scheduledToDoUid")) + ",\"fields\":[\"RepID\",\"StrategyParameter\"]}");

                Assert.Equal("The transfer of the target group cannot be started: ActivityDoesNotExistInLyris.", Value(tooEarly, "errorMessage"));
                Assert.Equal(true, Value(scheduled, "success"));
                // RepID is 1, and the parameter names job type 23, AK and the activity's id.
                Assert.Equal(new object[] { "1", "23;AK;4294967299" }, new[] { Value(todo, "businessObject", "values", "0"), Value(todo, "businessObject", "values", "34") });
                Assert.Equal("The transfer of the target group cannot be started: AlreadyScheduled.", Value(again, "errorMessage"));
            }
        }

        [Fact]
        public void TheTransferJobAddsTheMembersAsContactsAndRefreshingTheSegmentMarksTheRecipients()
        {
            using (new LyrisHq())
            using (var host = new WebHost())
            {
                host.Login();
                // Setup in the order the transfer needs: the message, field 8 mapped to
                // demographic 1, the target group, and then the segment, whose id is kept to read
                // its contacts.
                host.Post("campaign-management/transfer-activity-to-lyris", "[" + FairExecution + "]");
                host.Post("campaign-management/save-and-enable-mappings", "[[" + Mapping(8, "1") + "]," + FairInvitation + "]");
                host.Post("campaign-management/create-target-group", "[" + FairInvitation + ",false]");
                var segmentId = (string)Value(host.Post("campaign-management/create-lyris-segment", "[" + FairInvitation + "]"), "segmentId");

                // The transfer job and the contact lookup run in the session through Operations,
                // not through the channel.
                var reply = Operations(host, lyris => lyris.TransferTargetGroupToLyris(FairInvitationUid));
                var contacts = Operations(host, lyris => lyris.GetSegmentContacts("1001", segmentId)).Contacts;
                var beforeRefresh = host.Post("campaign-management/get-lyris-state", "[" + FairExecution + "]");
                // Refreshing the segment's contacts marks the recipients. The message status moves
                // from Created to SendOutHasBeenStarted.
                host.Send("POST", "/api/campaign-management/refresh-segment-contacts", "application/json", "[" + FairInvitation + "]");
                var afterRefresh = host.Post("campaign-management/get-lyris-state", "[" + FairExecution + "]");

                Assert.Equal(TransferTargetGroupToLyrisResult.Success, reply.Result);
                Assert.Equal(2, reply.SuccessfullyTransferred);
                Assert.Equal(new[] { "info@acme.example", "info@nordwind.example" }, contacts.Select(c => c.Email).OrderBy(e => e));
                // The mapping carried field 8 of the first company into demographic 1 of its
                // contact.
                Assert.Contains(contacts.Single(c => c.Email == "info@acme.example").DemographicValues, v => v.DemographicId == "1" && v.Value == "Vienna");
                Assert.Equal("Created", Value(beforeRefresh, "lyrisMessageStatus"));
                Assert.Equal("SendOutHasBeenStarted", Value(afterRefresh, "lyrisMessageStatus"));
                // Once transferred, the target group is no longer eligible.
                Assert.Equal("NoTargetGroupEligibleToBeTransferred", Value(host.Post("campaign-management/get-transfer-target-group-to-lyris-overview", "[" + FairInvitation + "]"), "status"));
            }
        }

        [Fact]
        public void TheTransferReportsTheMembersThatLyrisRefusesAndNeedsAMailingList()
        {
            using (new LyrisHq())
            using (var host = new WebHost())
            {
                host.Login();
                host.Post("campaign-management/create-target-group", "[" + FairInvitation + ",false]");
                host.Post("campaign-management/create-lyris-segment", "[" + FairInvitation + "]");
                // The second company's e-mail is set to a text Lyris refuses, before any transfer.
                host.Post("crud/update", "[\"FI.x0000000100000002\",[{\"Field\":\"E-mail1\",\"Value\":\"info(at)nordwind\"}],null]");

                var partly = Operations(host, lyris => lyris.TransferTargetGroupToLyris(FairInvitationUid));
                // Activity 1-1 names no mailing list, so nothing is transferred.
                var noList = Operations(host, lyris => lyris.TransferTargetGroupToLyris(RecordUid.From("AK", RecordId.FromStatNoSeqNo(1, 1))));

                Assert.Equal(TransferTargetGroupToLyrisResult.PartiallyTransferred, partly.Result);
                // One of two members is refused, so the result is partial, and that refusal is its
                // only error.
                Assert.Equal(new[] { 1, 1, 2 }, new[] { partly.SuccessfullyTransferred, partly.NotTransferred, partly.TotalEntities });
                Assert.Equal("The e-mail 'info(at)nordwind' is not valid.", Assert.Single(partly.Errors).Message);
                Assert.Equal(TransferTargetGroupToLyrisResult.NotTransferred, noList.Result);
                Assert.Equal("The activity names no Lyris mailing list.", noList.ErrorMessage);
            }
        }

        [Fact]
        public void DetachMessageLetsTheNextTransferCreateANewMessage()
        {
            using (new LyrisHq())
            using (var host = new WebHost())
            {
                host.Login();
                var first = host.Post("campaign-management/transfer-activity-to-lyris", "[" + FairExecution + "]");
                // Detaching clears the message from the execution. The state is NotCreated again,
                // and the next transfer creates a new message id.
                host.Send("POST", "/api/campaign-management/detach-message", "application/json", "[" + FairExecution + "]");
                var detached = host.Post("campaign-management/get-lyris-state", "[" + FairExecution + "]");
                var second = host.Post("campaign-management/transfer-activity-to-lyris", "[" + FairExecution + "]");

                Assert.Equal("NotCreated", Value(detached, "lyrisMessageStatus"));
                Assert.NotEqual(Value(first, "lyrisMessageId"), Value(second, "lyrisMessageId"));
            }
        }

        [Fact]
        public void TheLyrisEmailResponseUrlIsKeptOnTheActivityResponse()
        {
            using (var host = new WebHost())
            {
                host.Login();
                // An activity response AN, which is where the URL is kept.
                const string response = "{\"infoAreaId\":\"AN\",\"recordId\":\"x0000000100000001\"}";
                host.Send("POST", "/api/campaign-management/save-lyris-email-response-url", "application/json", "[" + response + ",\"http://fair.example/yes\"]");
                var url = host.Send("POST", "/api/campaign-management/get-lyris-email-response-url", "application/json", "[" + response + "]");
                var notAResponse = host.Post("campaign-management/get-lyris-email-response-url", "[" + FairInvitation + "]");

                // Send returns the raw JSON, so the URL comes back as a quoted string.
                Assert.Equal("\"http://fair.example/yes\"", url);
                // An activity uid is not a response, so the call is refused.
                Assert.Equal("ArgumentException", Value(notAResponse, "error", "type"));
            }
        }

        /// <summary>The Lyris HQ stand-in (stubs/LyrisHq) on the test configuration, from its first line until it is disposed.</summary>
        private sealed class LyrisHq : IDisposable
        {
            /// <summary>
            /// The started LyrisHq process, which is killed on Dispose.
            /// </summary>
            private readonly Process _process;

            public LyrisHq()
            {
                var directory = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
                // The search climbs from the test binaries' folder until a folder holds
                // stubs/LyrisHq/LyrisHq.csproj. If none does, directory ends as null and the
                // assertion fails the test.
                while (directory != null && !File.Exists(Path.Combine(directory.FullName, "stubs", "LyrisHq", "LyrisHq.csproj")))
                {
                    directory = directory.Parent;
                }
                Assert.True(directory != null, "The folder stubs/LyrisHq was not found.");
                var root = directory.FullName;
                // The built LyrisHq.exe runs under mono with the test configuration
                // system/Config_0.xml. Its output is redirected so the first line can be awaited.
                _process = Process.Start(new ProcessStartInfo("mono",
                    "\"" + Path.Combine(root, "stubs", "LyrisHq", "bin", "Debug", "LyrisHq.exe") + "\" \"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "system", "Config_0.xml") + "\"")
                {
                    UseShellExecute = false,
                    RedirectStandardOutput = true
                });
                // ReadLine blocks until the program prints its first line or ends. A null line, or
                // any other text, kills the process and throws, so no test runs without the
                // server.
                string first = _process.StandardOutput.ReadLine();
                if (first == null || !first.StartsWith("Lyris HQ API at", StringComparison.Ordinal))
                {
                    Dispose();
                    throw new InvalidOperationException("The Lyris HQ stand-in did not start: " + first);
                }
                // A background thread reads the rest of the output so the full pipe never blocks
                // the process, and it does not keep the test run alive.
                new Thread(() => _process.StandardOutput.ReadToEnd()) { IsBackground = true }.Start();
            }

            public void Dispose()
            {
                // Kill is called only if the process is still running. WaitForExit then waits in
                // both cases, so the process has ended before Dispose returns.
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
