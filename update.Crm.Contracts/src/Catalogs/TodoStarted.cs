namespace update.Crm.Contracts.Catalogs
{
	/// <summary>
	/// The start states of a to-do (TD field 18) under which its job is due.
	/// </summary>
	public enum TodoStarted
	{
		Today = TodoState.Show,
		Elapsed = TodoState.Missed,
	}
}
