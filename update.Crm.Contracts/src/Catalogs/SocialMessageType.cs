namespace update.Crm.Contracts.Catalogs
{
	/// <summary>
	/// Provides a catalog of all supported message types.
	/// </summary>
	[FixedCatalogAttribute(FixedCatalog.SocialMessageType)]
	public enum SocialMessageType
	{
		/// <summary>
		/// None message type.
		/// </summary>
		None = 0,
		/// <summary>
		/// Initial message type.
		/// </summary>
		Initial = 1,
		/// <summary>
		/// Related message type.
		/// </summary>
		Related = 2,
		/// <summary>
		/// Response message type.
		/// </summary>
		Response = 3,
		/// <summary>
		/// Reaction message type.
		/// </summary>
		Reaction = 4,
		Outbound = 5,
	}
}
