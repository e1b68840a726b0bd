namespace update.Crm.Contracts.Catalogs
{
	/// <summary>
	/// Provides a catalog of all supported task states.
	/// </summary>
	[FixedCatalogAttribute(FixedCatalog.TaskState)]
	public enum TaskState
	{
		/// <summary>
		/// Invalid task state.
		/// </summary>
		Invalid = -1,

		/// <summary>
		/// Start task state.
		/// </summary>
		Open = 0, 

		/// <summary>
		/// In-progress task state.
		/// </summary>
		InProgress = 1, 

		/// <summary>
		/// Completion task state.
		/// </summary>
		Complete = 2, 

		/// <summary>
		/// Missed task state.
		/// </summary>
		Missed = 3, 
	}
}
