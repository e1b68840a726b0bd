namespace update.Configuration.Contracts
{
	/// <summary>
	/// The role exposes only an ID and a label.
	/// </summary>
	public interface ICrmRole
	{
		/// <summary>
		/// Gets the ID of the role.
		/// </summary>
		string RoleId { get; }

		/// <summary>
		/// Gets the label of the role.
		/// </summary>
		string Label { get; }
	}
}
