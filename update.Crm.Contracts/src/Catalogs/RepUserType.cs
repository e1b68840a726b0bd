namespace update.Crm.Contracts.Catalogs
{
	/// <summary>
	/// Provides a catalog of all supported reporting system user types.
	/// </summary>
	[FixedCatalogAttribute(FixedCatalog.RepUserType)]
	public enum RepUserType
	{
		/// <summary>
		/// Reporting system user type.
		/// </summary>
		Rep = 0,

		/// <summary>
		/// Reporting system group type.
		/// </summary>
		Group = 1,

		/// <summary>
		/// Reporting system resource type.
		/// </summary>
		Resource = 2,
		RepUser = Rep,
		RepGroup = Group,
		RepResource = Resource,
		Unknown = 3,
	}
}
