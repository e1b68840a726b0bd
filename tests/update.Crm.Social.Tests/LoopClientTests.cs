/*
 * Runs the LoopClient plug-in inside a host with the CRM base and core engine, whose sample data
 * includes the idea record. Updating the idea's stage field through the business object makes the
 * plug-in call the listener, and the test checks the call sent and the stage that was stored. A
 * failing remote answer must make the update throw and leave the stored stage unchanged.
 */
using System;
using update.Crm.BusinessObjects;
using update.Crm.Contracts;
using update.Crm.Extensions;
using update.Lib.ComponentModel;
using Xunit;

namespace update.Crm.Social.Tests
{
    /// <summary>
    /// update.LoopClient: its event handlers, hooked on the CRM's info-area events, mirror records to the "Loop"
    /// community through the social service.
    /// </summary>
    public class LoopClientTests
    {
        /// <summary>
        /// The social plug-in comes first, followed by the LoopClient plug-in.
        /// </summary>
        private const string PlugIns = "<PlugIn type='update.Crm.Social.PlugIn, update.Crm.Social'/><PlugIn type='update.LoopClient.PlugIn, update.LoopClient'/>";

        /// <summary>
        /// Record (1,1) of info area IA must exist in the host's data.
        /// </summary>
        private static readonly RecordUid IdeaUid = RecordUid.From("IA", RecordId.FromStatNoSeqNo(1, 1));

        private static void MoveIdea(string stage)
        {
            // NumericValue encoding makes field 20, the stage, take and return the catalog number
            // as text, such as "2".
            var idea = new Idea(Session.Current) { CatalogValueEncoding = CatalogValueEncoding.NumericValue, Uid = IdeaUid };
            idea.Set(20, stage);
            idea.Update();
        }

        private static string StoredStage()
        {
            var idea = new Idea(Session.Current) { CatalogValueEncoding = CatalogValueEncoding.NumericValue, Uid = IdeaUid };
            idea.Read(20);
            return idea.Get(20);
        }

        [Fact]
        public void IdeaStageChangeMovesTheCommunityPostAndAFailedCallKeepsTheStage()
        {
            using (var host = new SocialHost(PlugIns, withCrm: true))
            {
                host.Reply = (method, path) => Tuple.Create(200, "{}");
                MoveIdea("2");

                // Stage 2 sends one PUT to crm/posts/changeStage. The post id is the idea's record
                // id as a decimal Int64, and the stage goes out as "planned".
                Assert.Equal("PUT crm/posts/changeStage", host.Requests[0].Item1);
                Assert.Contains("\"postId\":\"" + IdeaUid.RecordId.ToInt64() + "\"", host.Requests[0].Item2);
                Assert.Contains("\"externalStageId\":\"planned\"", host.Requests[0].Item2);
                // The userCrmKey header is (5,7) packed as (5 << 32) | 7 = 21474836487. The siteId
                // comes from the IA entry of SOCIAL_CL_ENVIRONMENT.
                Assert.Contains("userCrmKey: " + RecordId.FromStatNoSeqNo(5, 7).ToInt64(), host.Requests[0].Item3);
                Assert.Contains("siteId: site-7", host.Requests[0].Item3);
                Assert.Equal("2", StoredStage());

                host.Reply = (method, path) => Tuple.Create(503, "{}");
                // With a 503 answer the update throws after making a second request, and the
                // stored stage stays "2".
                Assert.ThrowsAny<Exception>(() => MoveIdea("1"));
                Assert.Equal(2, host.Requests.Count);
                Assert.Equal("2", StoredStage());
            }
        }
    }
}
