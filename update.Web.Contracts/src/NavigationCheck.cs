namespace update.Web.Contracts
{
	/// <summary>
	/// Describes navigation to a specific url
	/// </summary>
	public enum NavigationCheck
	{
		/// <summary>
		/// Access is allowed
		/// </summary>
		Allow, 

		/// <summary>
		/// There is a warning to access the url, but the url can be accessed.
		/// </summary>
		Warning,

		/// <summary>
		/// Access is denied
		/// </summary>
		Deny,

		/// <summary>
		/// No rule applies to the url
		/// </summary>
		None,

		Internal = Allow,
		New = Warning
	}
}
