/*
 * Result of creating or updating a child post, holding a URL.
 */
namespace update.Crm.Social.Communities
{
	public class SocialResponse
	{
		public string Url
		{
			get;
			set;
		}
	}
}
