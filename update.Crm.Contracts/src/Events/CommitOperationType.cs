namespace update.Crm.Contracts.Events
{
	/// <summary>
	/// Specifies the type of the write operation.
	/// </summary>
	public enum CommitOperationType
	{
		/// <summary>
		/// Creates a new record using the input bo.
		/// </summary>
		Create = 0,

		/// <summary>
		/// Reads an existing record using the input bo.
		/// </summary>
		Read = 1,

		/// <summary>
		/// Updates an existing record using the input bo.
		/// </summary>
		Update = 2,

		/// <summary>
		/// Deletes an existing record using the input bo.
		/// </summary>
		Delete = 3
	}
}
