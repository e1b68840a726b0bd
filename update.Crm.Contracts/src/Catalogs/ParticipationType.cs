namespace update.Crm.Contracts.Catalogs
{
	/// <summary>
	/// Provides a catalog of all supported participation types.
	/// </summary>
	[FixedCatalogAttribute(FixedCatalog.ParticipationType)]
	public enum ParticipationType
	{
		/// <summary>
		/// Invalid participation type.
		/// </summary>
		Invalid = -1,

		/// <summary>
		/// Required type.
		/// </summary>
		Required = 0, 

		/// <summary>
		/// Optional type.
		/// </summary>
		Optional = 1, 

		/// <summary>
		/// Informational type.
		/// </summary>
		Informational = 2,
		None = Invalid,
		Default = Required,
		To = Required,
		CC = Optional,
		BCC = Informational,
	}
}
