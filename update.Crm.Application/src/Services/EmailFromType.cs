namespace update.Crm.Services
{
	/// <summary>
	/// Specifies the rules to apply when determining the sender of an <see cref="EmailMessage" />.
	/// </summary>
	public enum EmailFromType
	{
		/// <summary>
		/// No default value.
		/// </summary>
		None,
		Default = None,

		/// <summary>
		/// The sender is the rep of the currently logged in user.
		/// </summary>
		CurrentRep,

		/// <summary>
		/// The sender is the rep of the record.
		/// </summary>
		RecordsRep
	}
}
