namespace update.Crm.Social.Communities
{
	/// <summary>
	/// Fields are copied one to one into the community invite body.
	/// </summary>
	public class CommunityInvitationRequest
	{
		/// <summary>
		/// guid from twThread
		/// </summary>
		public string TwistGuid
		{
			get;
			set;
		}

		/// <summary>
		/// name of user author
		/// </summary>
		public string Author
		{
			get;
			set;
		}

		/// <summary>
		/// twContact.RIID
		/// </summary>
		public long AuthorExtId
		{
			// Numeric, unlike the other identifiers, so it is sent as a JSON number.
			get;
			set;
		}

		/// <summary>
		/// usernameid or twContact.guid
		/// </summary>
		public string SourceUserId
		{
			get;
			set;
		}
		
		/// <summary>
		/// name of the system of the source
		/// </summary>
		public string Source
		{
			get;
			set;
		}

		/// <summary>
		/// external-id (accountid) of the source
		/// </summary>
		public string SourceExtId
		{
			get;
			set;
		}
		
		/// <summary>
		/// name of the site
		/// </summary>
		public string Site
		{
			get;
			set;
		}
		
		/// <summary>
		/// external-id (siteid) for the site - LOOP can use this to find community-id
		/// </summary>
		public string SiteExtId
		{
			get;
			set;
		}
		
		/// <summary>
		/// guid of the ticket set in twPost
		/// </summary>
		public string Guid
		{
			get;
			set;
		}

		/// <summary>
		/// Name of target scope
		/// </summary>
		public string Target
		{
			// Sent as the siteId header; empty or null means no header.
			get;
			set;
		}
	}
}
