using update.Mobile.Models;

namespace update.Mobile.Web.Models
{
	/// <summary>
	/// Reply to an AJAX login: where to go next and the client's locale settings.
	/// </summary>
	public class LoginResponse
	{
		public string ReturnUrl { get; set; }
		public SessionStartupData StartupData { get; set; }
	}

	/// <summary>
	/// Model of the "SearchInput" partial.
	/// </summary>
	public class SearchInput
	{
		public string GhostText { get; set; }
		public string Id { get; set; }
		public string Term { get; set; }
		public string Heading { get; set; }
	}
}
