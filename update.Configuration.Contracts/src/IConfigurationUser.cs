namespace update.Configuration.Contracts
{
	/// <summary>
	/// Interface to individual configuration users.
	/// </summary>
	public interface IConfigurationUser
	{
		/// <summary>
		/// The unique name of the user.
		/// </summary>
		string Name { get; }

        /// <summary>
        /// The RepGroup ID the user is assigned to.
        /// </summary>
        int RepGroupId { get; set; }

		/// <summary>
		/// Flag whether or not user is a super user.
		/// </summary>
		bool IsSuperUser { get; }
	}
}
