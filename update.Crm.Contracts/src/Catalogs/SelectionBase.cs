namespace update.Crm.Contracts.Catalogs
{
	/// <summary>
	/// Provides a catalog of all supported selection base types.
	/// </summary>
	[FixedCatalogAttribute(FixedCatalog.SelectionBase)]
	public enum SelectionBase
	{
		/// <summary>
		/// Selection selection base type.
		/// </summary>
		Selection = 0,

		/// <summary>
		/// General query selection base type.
		/// </summary>
		QueryGeneral = 1,

		/// <summary>
		/// Private query selection base type.
		/// </summary>
		QueryPrivate = 2
	}
}
