namespace update.Crm.Contracts.Data
{
	/// <summary>
	/// Defines the way how to InfoAreas are linked within a query.
	/// </summary>
	public enum QueryLinkType
	{
		/// <summary>
		/// The InfoArea in the query must be present.
		/// </summary>
		With,
		/// <summary>
		/// The InfoArea in the query must not be present.
		/// </summary>
		Without,
		/// <summary>
		/// he InfoArea in the query is added to the resultset.
		/// </summary>
		Plus,
		/// <summary>
		/// The InfoArea in the query must be present. All entities are reduced to one entity.
		/// </summary>
		WithSummed,
		/// <summary>
		/// The InfoArea in the query is added to the resultset. All entities are reduced to one entity.
		/// </summary>
		PlusSummed,
		/// <summary>
		/// Any InfoArea can be root
		/// </summary>
		Root,
		/// <summary>
		/// The InfoArea in the query must be present.
		/// </summary>
		WithOptional,
		/// <summary>
		/// The InfoArea in the query must not be present.
		/// </summary>
		WithoutOptional,
		/// <summary>
		/// The InfoArea in the query must be present. All entities are reduced to one entity.
		/// </summary>
		WithSummedOptional,
		/// <summary>
		/// Checks if the referenced infoarea has the specified value.
		/// </summary>
		Having,
		/// <summary>
		/// Checks if the referenced infoarea has the specified value.
		/// </summary>
		HavingOptional
	}
}
