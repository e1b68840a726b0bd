namespace update.Web.Contracts
{
	using update.Lib.Contracts;

	/// <summary>
	///     Contract object for the web application
	/// </summary>
	public interface IWebApplication : IApplication
	{
		/// <summary>
		///     Check if a URL may be accessed by the user
		/// </summary>
		/// <param name="url">Requested URL</param>
		/// <returns>Returns true, if user has access, otherwise returns false</returns>
		NavigationCheck CheckNavigationToUrl(string url);

		/// <summary>
		///     Gets the application settings
		/// </summary>
		/// <value>Application settings</value>
		IWebApplicationSettings Settings { get; }
	}
}
