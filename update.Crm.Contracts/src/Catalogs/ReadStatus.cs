namespace update.Crm.Contracts.Catalogs
{
	/// <summary>
	/// Provides a catalog of all supported query information types.
	/// </summary>
	[FixedCatalogAttribute(FixedCatalog.ReadStatus)]
	public enum QueryInformationType
	{
		/// <summary>
		/// <para>
		/// Legacy Crm query.
		/// </para>
		/// <para>
		/// These used system import/export in case of import, export and print and should no
		/// longer be used! Any new product code should use designer queries instead.
		/// </para>
		/// </summary>
		CrmQuery = 0,

		/// <summary>
		/// <para>
		/// Designer query.
		/// </para>
		/// </summary>
		DesignerQuery = 1,

		/// <summary>
		/// <para>
		/// An analysis result.
		/// </para>
		/// </summary>
		Analysis = 2,
		Analyses = Analysis,
		SavedQueryAsDefaultResultList = 3,
	}

    /// <summary>
    /// Provides a catalog of all supported read states.
    /// </summary>
    [FixedCatalogAttribute(FixedCatalog.ReadStatus)]
    public enum ReadStatus
    {
        /// <summary>
        /// None state.
        /// </summary>
        None = 0,

        /// <summary>
        /// New state.
        /// </summary>
        New = 1,

        /// <summary>
        /// Read state.
        /// </summary>
        Read = 2,
        Unread = New,
    }
}
