/*
 * Exposes social-process operations as channel methods. Each method resolves ISocialService from
 * Services on every call and passes its arguments straight through. The Send methods hand back
 * only the Uid of the record the service returns. The marking and stage methods return nothing.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using update.Crm.Contracts;
using update.Crm.Contracts.Catalogs;
using update.Crm.Social;
using update.Lib.Extensions;
using update.Web.Base.Channels;
using update.Web.Base.Contracts.Channels;

namespace update.Web.Social.Channels
{
	[Channel]
	public class SocialChannel : ChannelBase
	{
		[ChannelMethod]
		public Invitation CreateInvitation(RecordUid uid, string target)
		{
			return Services.Get<ISocialService>().CreateInvitation(uid, target);
		}

		[ChannelMethod]
		public RecordUid SendInvitation(RecordUid uid, Invitation invitation)
		{
			// The caller gets just the Uid of the sent invitation record, and the rest of the
			// service's result is dropped.
			return Services.Get<ISocialService>().SendInvitation(uid, invitation).Uid;
		}

		[ChannelMethod]
		public RecordUid SendResponse(RecordUid uid, Response response)
		{
			return Services.Get<ISocialService>().SendResponse(uid, response).Uid;
		}

		[ChannelMethod]
		public RecordUid SendFeedback(RecordUid uid, Feedback feedback)
		{
			return Services.Get<ISocialService>().SendFeedback(uid, feedback).Uid;
		}

		[ChannelMethod]
		public void MarkAsSpam(RecordUid[] uids, bool spam = true)
		{
			Services.Get<ISocialService>().MarkAsSpam(uids, spam);
		}

		[ChannelMethod]
		public void MarkMessageAsRead(RecordUid[] uids, bool read = true)
		{
			Services.Get<ISocialService>().MarkMessageAsRead(uids, read);
		}

		[ChannelMethod]
		public void MoveToStage(RecordUid uid,
			SocialStage stage)
		{
			Services.Get<ISocialService>().MoveToStage(uid, stage);
		}

		[ChannelMethod]
		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
		public IList<SocialProcess> GetProcesses()
		{
			return Services.Get<ISocialService>().GetProcesses();
		}
	}
}
