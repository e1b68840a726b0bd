namespace update.Crm.Contracts.Catalogs
{
	/// <summary>
	/// Provides a catalog of all supported participation states.
	/// </summary>
	[FixedCatalogAttribute(FixedCatalog.ParticipationState)]
	public enum ParticipationState
	{
		/// <summary>
		/// Invalid participation state.
		/// </summary>
		Invalid = -1,
		None = Invalid,

		/// <summary>
		/// Start participation state.
		/// </summary>
		Open = 0, 

		/// <summary>
		/// Accept participation state.
		/// </summary>
		Accepted = 1, 

		/// <summary>
		/// Rejection participation state.
		/// </summary>
		Declined = 2,

		/// <summary>
		/// Irrelevant participation state.
		/// </summary>
		NotRelevant = 3,
		Undefined = Invalid,
		Acknowledge = Accepted,
		Approve = Accepted,
 
	}
}
