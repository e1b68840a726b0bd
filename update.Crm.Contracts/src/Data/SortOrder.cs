namespace update.Crm.Contracts.Data
{
	/// <summary>
	/// Specifies the order in which data is sorted.
	/// </summary>
	public enum SortOrder
	{
		/// <summary>
		/// Data is sorted in a ascending order (from low to high).
		/// </summary>
		Ascending,

		/// <summary>
		/// Data is sorted in a descending order (from high to low).
		/// </summary>
		Descending,
		A = Ascending,
		D = Descending,
		None = 2,
	}
}
