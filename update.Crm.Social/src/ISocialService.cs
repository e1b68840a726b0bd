/*
 * Contract for social messaging on CRM records identified by RecordUid. It covers creating and
 * sending invitations, sending feedback and responses, and marking messages as read or spam,
 * singly or in batches. It also moves records or posts to stages, creates and updates child posts
 * using the community request types, and lists processes.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Catalogs;
using update.Crm.Social.Communities;
using update.Lib.Contracts.Annotations;

namespace update.Crm.Social
{
	public interface ISocialService
	{
		[NotNull]
		Invitation CreateInvitation(RecordUid uid, [NotNull] string target);

		IBusinessObject SendInvitation(RecordUid uid, [NotNull] Invitation invitation);

		IBusinessObject SendFeedback(RecordUid uid, [NotNull] Feedback feedback);

		IBusinessObject SendResponse(RecordUid uid, [NotNull] Response response);

		/// <summary>
		/// The flag defaults to true, so a call without it sets the mark; the array overload takes
		/// the same flag for every uid.
		/// </summary>
		void MarkMessageAsRead(RecordUid uid, bool read = true);

		void MarkMessageAsRead(RecordUid[] uids, bool read = true);

		void MarkAsSpam(RecordUid uid, bool spam = true);

		void MarkAsSpam(RecordUid[] uids, bool spam = true);

		void MoveToStage(RecordUid uid, SocialStage stage);

		/// <summary>
		/// Takes a business object rather than a MoveToStageRequest and returns a success flag.
		/// </summary>
		bool MovePostToStage(IBusinessObject bo);

		SocialResponse CreateChildPost(SocialResponseRequest request);

		SocialResponse UpdateChildPost(SocialResponseRequest request);

		/// <summary>
		/// May return null, as the annotation allows.
		/// </summary>
		[CanBeNull]
		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate", Justification = "This is not a property because there is too much processing going on behind the scenes.")]
		IList<SocialProcess> GetProcesses();
	}
}
