namespace update.Crm.Social.Communities
{
	/// <summary>
	/// Result of a community invite call, deserialised from the response body.
	/// </summary>
	public class CommunityInvitation
	{
		public string Url
		{
			get;
			set;
		}
	}
}
