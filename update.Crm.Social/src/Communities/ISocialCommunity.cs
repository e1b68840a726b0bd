/*
 * Operations a community backend must offer: invitations, moving posts between stages, and
 * creating or updating child posts.
 */
namespace update.Crm.Social.Communities
{
	public interface ISocialCommunity
	{
		CommunityInvitation CreateInvitation(CommunityInvitationRequest request);

		bool MovePostToStage(MoveToStageRequest request);

		SocialResponse CreateChildPost(SocialResponseRequest request);
		SocialResponse UpdateChildPost(SocialResponseRequest request);
	}
}
