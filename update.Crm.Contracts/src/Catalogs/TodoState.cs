namespace update.Crm.Contracts.Catalogs
{
	/// <summary>
	/// Provides a catalog of all supported to-do states.
	/// </summary>
	[FixedCatalogAttribute(FixedCatalog.TodoState)]
	public enum TodoState
	{
		/// <summary>
		/// Open to-do state.
		/// </summary>
		Open = 0,

		/// <summary>
		/// Show to-do state.
		/// </summary>
		Show = 1,

		/// <summary>
		/// Done to-do state.
		/// </summary>
		Done = 2,

		/// <summary>
		/// Missed to-do state.
		/// </summary>
		Missed = 3,

		/// <summary>
		/// In-progress to-do state.
		/// </summary>
		InProgress = 4,

		/// <summary>
		/// Canceled to-do state.
		/// </summary>
		Canceled = 5,
		Finished = Done,
		Completed = Done,
		Successful = Done,
		Error = 6,
		DefinedInTodo = 7,
	}
}
