namespace update.Crm.SerialEntry
{
	/// <summary>
	/// Specifies how to sort result of an SerialEntry.
	/// </summary>
	public enum SerialEntrySortOrder
	{
		/// <summary>
		/// No sort order.
		/// </summary>
		None,

		/// <summary>
		/// Sorts by item number. The result must have the same fields as the <see cref="SerialEntryTypes.Overview"/> SerialEntry.
		/// </summary>
		ItemNumber,

		/// <summary>
		/// Sorts by item name. The result must have the same fields as the <see cref="SerialEntryTypes.Overview"/> SerialEntry.
		/// </summary>
		ItemName,

		/// <summary>
		/// Sorts by product group. The result must have the same fields as the <see cref="SerialEntryTypes.Overview"/> SerialEntry.
		/// </summary>
		ProductGroup,

		/// <summary>
		/// Sorts by sort field. The result must have the same fields as the <see cref="SerialEntryTypes.Overview"/> SerialEntry.
		/// </summary>
		SortField,

		/// <summary>
		/// Sorts by product category. The result must have the same fields as the <see cref="SerialEntryTypes.Action"/> SerialEntry.
		/// </summary>
		ProductCategory,

		/// <summary>
		/// Sorts by product action index. The result must have the same fields as the <see cref="SerialEntryTypes.Action"/> SerialEntry.
		/// </summary>
		Action
	}
}
