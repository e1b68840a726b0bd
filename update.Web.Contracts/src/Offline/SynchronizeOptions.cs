namespace update.Web.Contracts.Offline
{
	/// <summary>
	///     Collects all options relevant for synchronization
	/// </summary>
	public class SynchronizeOptions
	{
		/// <summary>
		///     Gets or sets the user name to be used for authentication
		/// </summary>
		public string UserName { get; set; }

		/// <summary>
		///     Gets or sets the password to be used for authentication
		/// </summary>
		public string Password { get; set; }

		/// <summary>
		///     Gets or sets a value indicating whether the login should be remembered
		/// </summary>
		public bool RememberLogin { get; set; }
	}
}
