/*
 * Drives the social plug-in end to end against a host whose Reply callback answers every HTTP
 * call, then checks both the requests the service sent and the records it stored. The crm/invite
 * call gets back the invitation URL. Every other call gets a correlation token built from its path
 * and the request count, so the tokens show the order of the calls. The calls must run in sequence
 * against the same message uid: CreateInvitation, then SendInvitation, SendResponse and
 * SendFeedback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using update.Crm.BusinessObjects;
using update.Crm.Contracts;
using update.Crm.Extensions;
using update.Lib.ComponentModel;
using update.Lib.Extensions;
using Xunit;

namespace update.Crm.Social.Tests
{
    /// <summary>
    /// The social service of a CRM session answers a social message (SE 1-1 of twist TW 1-1): the community invites its
    /// author, the dispatcher sends the invitation, a response and feedback, and each sent message is recorded.
    /// </summary>
    public class SocialServiceTests
    {
        /// <summary>
        /// Message record SE with stat number 1 and sequence number 1; every call below answers
        /// this one record.
        /// </summary>
        private static readonly RecordUid MessageUid = RecordUid.From("SE", RecordId.FromStatNoSeqNo(1, 1));

        /// <summary>
        /// Builds the field map the send calls take; the stored records read key 16 back as the
        /// subject.
        /// </summary>
        private static Dictionary<string, string> Fields(string subject, string content)
        {
            return new Dictionary<string, string> { { "16", subject }, { "17", content } };
        }

        private static BusinessObject Stored(RecordUid uid, params int[] fieldIds)
        {
            // Reads only the given field ids into a new business object of the current session,
            // with catalog values in numeric encoding, so the assertions compare numeric strings.
            var bo = new BusinessObject(Session.Current, uid) { CatalogValueEncoding = CatalogValueEncoding.NumericValue };
            bo.Read(fieldIds);
            return bo;
        }

        [Fact]
        public void InvitationIsSentAndAnsweredAndFeedbackIsRecorded()
        {
            using (var host = new SocialHost("<PlugIn type='update.Crm.Social.PlugIn, update.Crm.Social'/>", withCrm: true))
            {
                // The count already includes the request being answered. The invite call is the
                // second request and gets invite-2, and the two reply calls get reply-3 and
                // reply-4.
                host.Reply = (method, path) => Tuple.Create(200, path == "crm/invite"
                    ? "{\"Url\":\"http://127.0.0.1/invitations/1\"}"
                    : "{\"CorrelationToken\":\"" + path + "-" + host.Requests.Count + "\",\"Status\":0}");
                var social = Session.Current.Get<ISocialService>();

                var invitation = social.CreateInvitation(MessageUid, "ideas");
                Assert.Equal("http://127.0.0.1/invitations/1", invitation.Url);
                // The created invitation's content already ends with its URL; the test then
                // replaces the fields before sending.
                Assert.EndsWith("community: http://127.0.0.1/invitations/1", invitation.Fields["Content"]);
                invitation.Fields = Fields("Join us", "Vote on the idea: " + invitation.Url);
                var sent = social.SendInvitation(MessageUid, invitation);
                var response = social.SendResponse(MessageUid, new Response { SendPrivate = true, Fields = Fields("Re: Search is slow", "We are on it.") });
                var feedback = social.SendFeedback(MessageUid, new Feedback { Fields = Fields("Thanks", "Your idea is planned.") });

                // The invitation link comes first, then the invitation itself, and response and
                // feedback both go through reply.
                Assert.Equal(new[] { "POST crm/invite", "POST invite", "POST reply", "POST reply" }, host.Requests.Select(r => r.Item1));
                Assert.Contains("\"twistGuid\":\"twist-1\"", host.Requests[0].Item2);
                Assert.Contains("siteId: ideas", host.Requests[0].Item3);
                Assert.Contains("\"DestinationId\":\"msg-1\"", host.Requests[1].Item2);
                Assert.Contains("\"SendPrivate\":true", host.Requests[2].Item2);
                Assert.Contains("\"Text\":\"Your idea is planned.\"", host.Requests[3].Item2);

                // Each sent message is an outbound message of the twist under the dispatcher's token; the author is invited.
                var stored = new[] { sent, response, feedback }.Select(m => Stored(m.Uid, 4, 5, 8, 16, 21, 22)).ToArray();
                // Field 8 of each stored message holds the token that the dispatcher answered
                // with.
                Assert.Equal(new[] { "invite-2", "reply-3", "reply-4" }, stored.Select(m => m.Get(8)));
                Assert.Equal(new[] { "Join us", "Re: Search is slow", "Thanks" }, stored.Select(m => m.Get(16)));
                // Fields 4, 5, 22 and 21 match on all three records, and field 22 carries msg-1,
                // the destination id sent with the invitation.
                Assert.All(stored, m => Assert.Equal(new[] { "1", "1", "msg-1", "5" }, new[] { m.Get(4), m.Get(5), m.Get(22), m.Get(21) }));
                // Record SC 1-1 is read after the sends; its field 7 reads 2.
                Assert.Equal("2", Stored(RecordUid.From("SC", RecordId.FromStatNoSeqNo(1, 1)), 7).Get(7));
            }
        }
    }
}
