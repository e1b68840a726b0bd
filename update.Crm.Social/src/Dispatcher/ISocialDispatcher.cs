/*
 * Contract for sending replies and invites; both take a non-null request and return a non-null
 * response.
 */
using update.Lib.Contracts.Annotations;

namespace update.Crm.Social.Dispatcher
{
	public interface ISocialDispatcher
	{
		[NotNull]
		DispatcherResponse SendReply([NotNull] DispatcherReplyRequest request);

		[NotNull]
		DispatcherResponse SendInvite([NotNull] DispatcherInviteRequest request);
	}
}
