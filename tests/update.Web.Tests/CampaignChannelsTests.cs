/*
 * Drives the campaign-management and statistics HTTP channels end to end. Each test builds and
 * disposes its own WebHost, logs in, posts a JSON argument array to a channel route and reads the
 * reply through Value. Post returns the parsed reply. Send returns the raw body, which the tests
 * use where a channel answers with a bare boolean, a literal null or an empty body. Tree and
 * CampaignTree turn the tree from build-campaign-tree into indented lines, so one assertion can
 * compare a whole campaign structure before and after a change.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;
using static update.Web.Tests.WebHost;

namespace update.Web.Tests
{
    /// <summary>
    /// The campaign management and statistics channels of update.Web on update.Crm.Application's CampaignManagementService, after a login as SU/crm
    /// on the core stand-in's sample data: campaign CM 1 "Spring mailing" (March to May 2026, needs approval and
    /// verification) holds activity AK 1 "Invitation letter" with the responses AN 1 "Interested" (followed up by AK 2
    /// "Follow-up call", whose response is AN 3 "Appointment") and AN 2 "Not interested"; campaign CM 2 "Winter fair"
    /// (December 2026 to February 2027) holds AK 3 "Fair invitation", whose execution selects its target group with the
    /// query "Companies".
    /// </summary>
    public class CampaignChannelsTests
    {
        /// <summary>
        /// Uid objects in the JSON shape the channels take as record uids. They are spliced into
        /// argument arrays by string concatenation, so each must stay a complete JSON object.
        /// Spring and Winter are CM records; the others are AK and AN records that differ only in
        /// record id.
        /// </summary>
        private const string Spring = "{\"infoAreaId\":\"CM\",\"recordId\":\"x0000000100000001\"}";
        private const string Winter = "{\"infoAreaId\":\"CM\",\"recordId\":\"x0000000100000002\"}";
        private const string Invitation = "{\"infoAreaId\":\"AK\",\"recordId\":\"x0000000100000001\"}";
        private const string FairInvitation = "{\"infoAreaId\":\"AK\",\"recordId\":\"x0000000100000003\"}";
        private const string Interested = "{\"infoAreaId\":\"AN\",\"recordId\":\"x0000000100000001\"}";
        private const string NotInterested = "{\"infoAreaId\":\"AN\",\"recordId\":\"x0000000100000002\"}";

        /// <summary>The tree as lines "info area caption", indented by two blanks a level.</summary>
        private static List<string> Tree(object node, int depth = 0, List<string> lines = null)
        {
            // Every recursive call appends to the one list the outermost call creates. This gives
            // a pre-order walk, so a parent's line always comes before its children's lines.
            lines = lines ?? new List<string>();
            // For a node whose uid has infoAreaId "AK" and whose tableCaption text is "Invitation
            // letter", at depth 1 this adds "  AK Invitation letter" with two leading blanks.
            lines.Add(new string(' ', 2 * depth) + Value(node, "uid", "infoAreaId") + " " + Value(node, "tableCaption", "text"));
            // The cast needs children to be an array on every node, leaves included, because the
            // loop runs over it without a null check.
            foreach (var child in (object[])Value(node, "children"))
            {
                Tree(child, depth + 1, lines);
            }
            return lines;
        }

        /// <summary>
        /// Sends the uid with an empty options object as the second argument and flattens the
        /// reply's node. Callers pass either a constant or a uid re-serialised with ToJson.
        /// </summary>
        private static List<string> CampaignTree(WebHost host, string campaign) =>
            Tree(Value(host.Post("campaign-management/build-campaign-tree", "[" + campaign + ",{}]"), "node"));

        [Fact]
        public void BuildCampaignTreePutsFollowUpsUnderTheirResponse()
        {
            using (var host = new WebHost())
            {
                host.Login();
                // AK 2 sits two levels below AK 1, under the response AN 1 it follows up, not
                // beside AK 1. AN 2 comes back out to the response level.
                Assert.Equal(new[] { "CM Spring mailing", "  AK Invitation letter", "    AN Interested", "      AK Follow-up call", "        AN Appointment", "    AN Not interested" },
                    CampaignTree(host, Spring));
                // Giving an activity uid where a campaign uid is expected does not throw in the
                // test. The reply carries an error object whose type is ArgumentException.
                Assert.Equal("ArgumentException", Value(host.Post("campaign-management/build-campaign-tree", "[" + Invitation + ",{}]"), "error", "type"));
            }
        }

        [Fact]
        public void CalculateCampaignStatisticsCountsTheTargetGroupsResponses()
        {
            using (var host = new WebHost())
            {
                host.Login();
                // This channel takes the bare record id string rather than a uid object. With null
                // options only Not interested and Appointment are listed, which leaves out
                // Interested, the response that has a follow-up. Setting LeafResponsesOnly to
                // false changes the counts read from the second reply.
                var leaves = Value(host.Post("campaign-management/calculate-campaign-statistics", "[\"x0000000100000001\",null]"), "campaignStatistic");
                var all = Value(host.Post("campaign-management/calculate-campaign-statistics", "[\"x0000000100000001\",{\"LeafResponsesOnly\":false}]"), "campaignStatistic");

                Assert.Equal("Spring mailing", Value(leaves, "caption"));
                Assert.Equal(3, Value(leaves, "campaignPredictedTargetGroupSize"));
                Assert.Equal(new[] { "Not interested", "Appointment" }, ((object[])Value(leaves, "responses")).Select(r => Value(r, "caption")));
                // These three counts come from the all-responses reply, while the caption, target
                // group size and response list are read from the leaves reply.
                Assert.Equal(3, Value(all, "responseCount"));
                Assert.Equal(4, Value(all, "predictedResponseCount"));
                Assert.Equal(1, Value(all, "noResponseCount"));
            }
        }

        [Fact]
        public void CopyFromTemplateCopiesTheCampaignsTree()
        {
            using (var host = new WebHost())
            {
                host.Login();
                // The campaign copy gets a new date and a null third argument, and its uid is kept
                // for the comparison below. The second call copies only activity AK 1, with Winter
                // as the third argument.
                var copy = Value(host.Post("campaign-management/copy-from-template", "[" + Spring + ",\"2027-03-01T00:00:00\",null]"), "uid");
                host.Post("campaign-management/copy-from-template", "[" + Invitation + ",\"2026-12-20T00:00:00\"," + Winter + "]");

                // Trees compare equal line by line, so the copy keeps every caption and the same
                // nesting as the template.
                Assert.Equal(CampaignTree(host, Spring), CampaignTree(host, copy.ToJson()));
                // The copied activity, with its whole response and follow-up subtree, is appended
                // after the Winter fair's own AK 3.
                Assert.Equal(new[] { "CM Winter fair", "  AK Fair invitation", "  AK Invitation letter", "    AN Interested", "      AK Follow-up call", "        AN Appointment", "    AN Not interested" },
                    CampaignTree(host, Winter));
            }
        }

        [Fact]
        public void DeleteActivityWithDescendantsDeletesItsFollowUps()
        {
            using (var host = new WebHost())
            {
                host.Login();
                // Takes a bare record id, the AK 1 record. Its responses and the follow-up AK 2 go
                // with it, which leaves only AK 3 of the Winter fair among all activities, hence
                // the row count of 1.
                host.Post("campaign-management/delete-activity-with-descendants", "[\"x0000000100000001\"]");

                Assert.Equal(new[] { "CM Spring mailing" }, CampaignTree(host, Spring));
                Assert.Equal(1, Value(host.Post("list/get", "[{\"InfoAreaId\":\"AK\",\"MaxRows\":10}]"), "list", "numberOfRows"));
            }
        }

        [Fact]
        public void DeleteActivityRecursiveUnlinksTheLeadingResponseAndDeletesMailings()
        {
            using (var host = new WebHost())
            {
                host.Login();
                // Targets AK 2, the follow-up under AN 1, with true as the second argument. The
                // reply names CM 1 as the affected campaign.
                var result = host.Post("campaign-management/delete-activity-recursive", "[{\"infoAreaId\":\"AK\",\"recordId\":\"x0000000100000002\"},true]");

                Assert.Equal("x0000000100000001", Value(result, "campaignAffectedUid", "recordId"));
                // Boolean replies arrive as bare "true" or "false" text, so they are read with
                // Send and compared as strings.
                Assert.Equal("false", host.Send("POST", "/api/campaign-management/has-valid-follow-up-activity", "application/json", "[" + Interested + "]"));
                // AN 1 stays in the tree but no longer has a child, since its follow-up link is
                // gone.
                Assert.Equal(new[] { "CM Spring mailing", "  AK Invitation letter", "    AN Interested", "    AN Not interested" }, CampaignTree(host, Spring));
            }
        }

        [Fact]
        public void ApproveRecordsTheApprovalOnce()
        {
            using (var host = new WebHost())
            {
                host.Login();
                // Before approval the campaign offers exactly these two action texts, in this
                // order.
                var actions = (object[])Value(host.Post("campaign-management/get-approval-actions", "[" + Spring + "]"), "actions");
                Assert.Equal(new[] { "Approve", "Acknowledge" }, actions.Select(a => Value(a, "text")));

                host.Post("campaign-management/approve", "[" + Spring + ",\"Approve\"]");

                // Once approved, the same channel answers with an empty body. Trim drops any
                // whitespace around it before the comparison.
                Assert.Equal(string.Empty, host.Send("POST", "/api/campaign-management/get-approval-actions", "application/json", "[" + Spring + "]").Trim());
                // A second approval is rejected with InvalidOperationException, so approval is
                // recorded only once.
                Assert.Equal("InvalidOperationException", Value(host.Post("campaign-management/approve", "[" + Spring + ",\"Approve\"]"), "error", "type"));
                // Parse turns the raw array reply into an object array that must contain the
                // string "1".
                Assert.Contains("1", (object[])WebHost.Parse(host.Send("POST", "/api/campaign-management/get-participant-rep-ids", "application/json", "[" + Spring + "]")));
            }
        }

        [Fact]
        public void ApprovalAndVerificationRules()
        {
            using (var host = new WebHost())
            {
                host.Login();
                // The Winter fair cannot be verified, while for Spring an unknown action text is
                // an argument error. The two cases fail with different exception types.
                Assert.Equal("InvalidOperationException", Value(host.Post("campaign-management/verify", "[" + Winter + ",\"Approve\"]"), "error", "type"));
                Assert.Equal("ArgumentException", Value(host.Post("campaign-management/verify", "[" + Spring + ",\"NotRelevant\"]"), "error", "type"));

                // Approve and then Declined are both accepted in a row for the same campaign, and
                // verification actions are still offered afterwards.
                host.Post("campaign-management/verify", "[" + Spring + ",\"Approve\"]");
                host.Post("campaign-management/verify", "[" + Spring + ",\"Declined\"]");

                Assert.NotNull(Value(host.Post("campaign-management/get-verification-actions", "[" + Spring + "]"), "actions"));
            }
        }

        [Fact]
        public void CreateTargetGroupAndExecuteActivityWriteAMailingPerMember()
        {
            using (var host = new WebHost())
            {
                host.Login();
                // The target group for AK 3 must exist before execution. Otherwise execution
                // reports targetGroupExists false, as the next test shows.
                var created = host.Post("campaign-management/create-target-group", "[" + FairInvitation + ",true]");
                var executed = host.Post("campaign-management/execute-activity-from-campaign-designer", "[" + FairInvitation + "]");
                var mailings = host.Post("list/get", "[{\"InfoAreaId\":\"BR\",\"MaxRows\":10}]");

                Assert.Equal(true, Value(created, "assigned"));
                Assert.Equal(true, Value(executed, "assigned"));
                // Execution writes one BR mailing record per target-group member, which gives two
                // rows here.
                Assert.Equal(2, Value(mailings, "list", "numberOfRows"));
            }
        }

        [Fact]
        public void TargetGroupAndExecutionPreconditions()
        {
            using (var host = new WebHost())
            {
                host.Login();
                // Creating a target group for AK 1 assigns nothing. The precondition flags in the
                // reply say why.
                var outsideCampaign = host.Post("campaign-management/create-target-group", "[" + Invitation + ",true]");
                Assert.Equal(false, Value(outsideCampaign, "assigned"));
                Assert.Equal(false, Value(outsideCampaign, "preconditionsInfo", "dateIsBetweenStartAndDatesOfCampaign"));
                Assert.Equal(false, Value(host.Post("campaign-management/execute-activity-from-campaign-designer", "[" + FairInvitation + "]"), "preconditionsInfo", "targetGroupExists"));

                host.Post("campaign-management/create-target-group", "[" + FairInvitation + ",true]");
                // A second create for the same activity reports hasNotBeenCreatedBefore false
                // instead of making a new group.
                Assert.Equal(false, Value(host.Post("campaign-management/create-target-group", "[" + FairInvitation + ",true]"), "preconditionsInfo", "hasNotBeenCreatedBefore"));

                // The order matters. After execute-activity the designer execution is refused,
                // reset reports done and removes the mailings, and only then may the designer
                // execute again.
                host.Post("campaign-management/execute-activity", "[" + FairInvitation + "]");
                Assert.Equal(false, Value(host.Post("campaign-management/execute-activity-from-campaign-designer", "[" + FairInvitation + "]"), "assigned"));
                Assert.Equal(true, Value(host.Post("campaign-management/reset-activity-execution", "[" + FairInvitation + "]"), "done"));
                Assert.Equal(0, Value(host.Post("list/get", "[{\"InfoAreaId\":\"BR\",\"MaxRows\":10}]"), "list", "numberOfRows"));
                Assert.Equal(true, Value(host.Post("campaign-management/execute-activity-from-campaign-designer", "[" + FairInvitation + "]"), "assigned"));
            }
        }

        [Fact]
        public void ExecutionPermissionsFollowTheExecution()
        {
            using (var host = new WebHost())
            {
                host.Login();
                // A local helper that sends the AK 3 uid to a permission channel and returns the
                // raw "true" or "false" text.
                string Ask(string method) => host.Send("POST", "/api/campaign-management/" + method, "application/json", "[" + FairInvitation + "]");
                Assert.Equal("false", Ask("start-activity-execution-is-permitted"));

                // Here the second argument is false, and start permission still turns true once a
                // target group exists.
                host.Post("campaign-management/create-target-group", "[" + FairInvitation + ",false]");
                Assert.Equal("true", Ask("start-activity-execution-is-permitted"));
                Assert.Equal("false", Ask("reset-activity-execution-is-permitted"));

                // After execution, start is refused and reset is permitted. Abort is not permitted
                // either, even with the execution complete.
                host.Post("campaign-management/execute-activity", "[" + FairInvitation + "]");
                Assert.Equal("false", Ask("start-activity-execution-is-permitted"));
                Assert.Equal("true", Ask("reset-activity-execution-is-permitted"));
                Assert.Equal("false", Ask("abort-activity-execution-is-permitted"));
            }
        }

        [Fact]
        public void CreateQuickCampaignCreatesCampaignAndActivity()
        {
            using (var host = new WebHost())
            {
                host.Login();
                // A mailing format name and one FI record uid are enough input. The reply's
                // campaignRecordUid is re-serialised with ToJson so the tree channel can take it.
                var quick = host.Post("campaign-management/create-quick-campaign",
                    "[{\"MailingFormatName\":\"Letter\",\"RecordUids\":[{\"infoAreaId\":\"FI\",\"recordId\":\"x0000000100000001\"}]}]");

                // Both captions are built from the format name in single quotes.
                Assert.Equal(new[] { "CM Quick Campaign 'Letter'", "  AK Quick Campaign Activity 'Letter'" }, CampaignTree(host, Value(quick, "campaignRecordUid").ToJson()));
                // An argument array with no format name and an empty uid list is rejected with
                // ArgumentException.
                Assert.Equal("ArgumentException", Value(host.Post("campaign-management/create-quick-campaign", "[{\"RecordUids\":[]}]"), "error", "type"));
            }
        }

        [Fact]
        public void SaveActivityResponsesStateAddsAndDropsResponses()
        {
            using (var host = new WebHost())
            {
                host.Login();
                // AK 1 reports three response usages. The first two are selected and the third is
                // not, and the first is locked.
                var usages = (object[])Value(host.Post("campaign-management/get-activity-response-state", "[" + Invitation + "]"), "responseUsages");
                Assert.Equal(new object[] { true, true, false }, usages.Select(u => Value(u, "selected")));
                Assert.Equal(true, Value(usages[0], "isLocked"));

                // The new state keeps Not interested under code 2, adds Call back under code 4 and
                // leaves out Interested. Dropping Interested takes its follow-up branch with it,
                // as the final tree shows, and so the deletion check answers true.
                string state = "{\"ActivityRecordUid\":" + Invitation + ",\"ResponseUsages\":[{\"ResponseText\":\"Not interested\",\"Code\":2,\"Selected\":true},{\"ResponseText\":\"Call back\",\"Code\":4,\"Selected\":true}]}";
                Assert.Equal("true", host.Send("POST", "/api/campaign-management/activity-response-state-leads-to-activities-deletion", "application/json", "[" + state + "]"));
                host.Post("campaign-management/save-activity-responses-state", "[" + state + "]");

                Assert.Equal(new[] { "CM Spring mailing", "  AK Invitation letter", "    AN Not interested", "    AN Call back" }, CampaignTree(host, Spring));
            }
        }

        [Fact]
        public void FollowUpLinksOfAResponse()
        {
            using (var host = new WebHost())
            {
                host.Login();
                // Links AK 3, which starts under the Winter fair, as the follow-up of AN 2, with
                // true as the third argument.
                host.Send("POST", "/api/campaign-management/link-existing-follow-up-activity-to-activity-response", "application/json", "[" + FairInvitation + "," + NotInterested + ",true]");

                Assert.Equal("true", host.Send("POST", "/api/campaign-management/has-valid-follow-up-activity", "application/json", "[" + NotInterested + "]"));
                Assert.Equal("true", host.Send("POST", "/api/campaign-management/belong-to-same-campaign", "application/json", "[" + NotInterested + "," + FairInvitation + "]"));
                // Linking a new follow-up to AN 2 through AK 1 is rejected with ArgumentException.
                Assert.Equal("ArgumentException", Value(host.Post("campaign-management/link-new-follow-up-activity-to-activity-response", "[" + Invitation + "," + NotInterested + "]"), "error", "type"));

                // Unlinking turns has-valid-follow-up-activity back to false for the same
                // response.
                host.Send("POST", "/api/campaign-management/unlink-follow-up-activity-from-response", "application/json", "[" + NotInterested + "]");
                Assert.Equal("false", host.Send("POST", "/api/campaign-management/has-valid-follow-up-activity", "application/json", "[" + NotInterested + "]"));
            }
        }

        [Fact]
        public void BuildCampaignDesignerGivesTheGraph()
        {
            using (var host = new WebHost())
            {
                host.Login();
                // The vertex data hold dates, which the channel writes as JavaScript dates.
                string reply = host.Send("POST", "/api/campaign-management/build-campaign-designer", "application/json", "[" + Spring + ",{}]");
                // A campaign id that is not in the sample data gives recordExists false in the
                // reply rather than an error.
                var missing = host.Post("campaign-management/build-campaign-designer", "[{\"infoAreaId\":\"CM\",\"recordId\":\"x0000000100000099\"},{}]");

                // These are substring checks on the raw text, so key order and spacing in the
                // reply must match exactly. Edge endpoints are written as the info area, a
                // semicolon and the record id.
                Assert.Contains("{\"id\":\"e3\",\"source\":\"AN;x0000000100000001\",\"target\":\"AK;x0000000100000002\"}", reply);
                Assert.Contains("\"targetGroupItemsCount\":2,", reply);
                Assert.Equal(false, Value(missing, "recordExists"));
            }
        }

        [Fact]
        public void SaveDocumentationForContactIsLoadedBack()
        {
            using (var host = new WebHost())
            {
                host.Login();
                // Documentation saved for a contact with a format name and one field value is
                // loaded back through the load channel below.
                var saved = host.Post("campaign-management/save-documentation-for-contact",
                    "[" + Invitation + ",{\"FormatName\":\"Invitation call\",\"Values\":[{\"Field\":\"Contact\",\"Value\":\"Telephone\"}]}]");
                var loaded = host.Post("campaign-management/load-documentation-for-contact", "[" + Invitation + "]");

                Assert.Equal("Done", Value(saved, "result"));
                Assert.Equal("Invitation call", Value(loaded, "formatName"));
                Assert.Equal("Telephone", Value(((object[])Value(loaded, "defaultValues"))[0], "value"));
                // The mailing variant without a format name reports FormatNameEmpty instead of
                // saving. Loading mailing documentation then returns the literal body null.
                Assert.Equal("FormatNameEmpty", Value(host.Post("campaign-management/save-documentation-for-mailing", "[" + Invitation + ",{\"Values\":[]}]"), "result"));
                Assert.Equal("null", host.Send("POST", "/api/campaign-management/load-documentation-for-mailing", "application/json", "[" + Invitation + "]"));
            }
        }

        [Fact]
        public void GetCampaignParticipantCalendarItemsHoldsTheCampaignAndItsActivities()
        {
            using (var host = new WebHost())
            {
                host.Login();
                // The request is a one-day range with a single MA provider, plus the campaign uid
                // as the second argument.
                var items = (object[])Value(host.Post("campaign-management/get-campaign-participant-calendar-items",
                    "[{\"Range\":{\"Start\":\"2026-03-01T00:00:00\",\"End\":\"2026-03-02T00:00:00\"},\"Providers\":[{\"Id\":\"CalendarProviders/InfoAreaId/MA\"}]}," + Spring + "]"), "calendarItems");

                // The campaign comes first, followed by its activities, including the follow-up
                // under a response.
                Assert.Equal(new[] { "Spring mailing", "Invitation letter", "Follow-up call" }, items.Select(i => Value(i, "caption")));
            }
        }

        [Fact]
        public void StatisticsComputeAnswersForACampaign()
        {
            using (var host = new WebHost())
            {
                host.Login();
                // Computing statistics for the Spring campaign succeeds. An AK id that is not in
                // the sample data yields a CoreException error instead.
                Assert.Equal(true, Value(host.Post("statistics/compute", "[" + Spring + "]"), "success"));
                Assert.Equal("CoreException", Value(host.Post("statistics/compute", "[{\"infoAreaId\":\"AK\",\"recordId\":\"x0000000100000077\"}]"), "error", "type"));
            }
        }
    }
}
