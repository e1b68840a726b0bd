/*
 * Implements the community operations without any network call. Invitations and stage moves wait
 * one second. The invitation URL embeds the request Guid, escaped, and child posts return a fixed
 * URL.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Services;

namespace update.Crm.Social.Communities
{
	[SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses", Justification = "Instantiated by the service factory on behalf of SocialService.")]
	[Export(Name = "Social/Community/Dummy")]
	internal sealed class DummyCommunity : ISocialCommunity
	{
		/// <summary>
		/// The locator is ignored; the constructor exists so the factory can build this class the
		/// same way it builds the others.
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "services", Justification = "Not used but required because passed in by the factory!")]
		public DummyCommunity([NotNull] IServiceLocator services)
		{
		}

		/// <summary>
		/// Uri.EscapeDataString throws ArgumentNullException when request.Guid is null.
		/// </summary>
		public CommunityInvitation CreateInvitation(CommunityInvitationRequest request)
		{
			Thread.Sleep(TimeSpan.FromSeconds(1));
			var invitation = new CommunityInvitation();
			invitation.Url = "http://ideas.vendor.example/api/invite?messageid=" + Uri.EscapeDataString(request.Guid);
			return invitation;
		}

		/// <summary>
		/// Always reports success, whatever the request holds.
		/// </summary>
		public bool MovePostToStage(MoveToStageRequest request)
		{
			Thread.Sleep(TimeSpan.FromSeconds(1));
			return true;
		}

		public SocialResponse CreateChildPost(SocialResponseRequest request)
		{
			return new SocialResponse
				{
					Url = "http://www.parent-vendor.example"
				};
		}
		public SocialResponse UpdateChildPost(SocialResponseRequest request)
		{
			return new SocialResponse { Url = "http://www.parent-vendor.example" };
		}
	}
}
