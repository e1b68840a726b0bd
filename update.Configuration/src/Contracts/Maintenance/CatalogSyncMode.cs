namespace update.Configuration.Contracts.Maintenance
{
	/// <summary>
	/// Describes how a selected category is to be synchronized.
	/// </summary>
	public enum CatalogSyncMode
	{
		/// <summary>
		/// No special mode has been set - use default value.
		/// </summary>
		Default = 0,

		/// <summary>
		/// Simple synchronization by comparing the catalog texts.
		/// </summary>
		Text = 1,

		/// <summary>
		/// Synchronization by comparing external keys.
		/// </summary>
		ExternalKey = 2,

		/// <summary>
		/// Synchronization by comparing the catalog codes. This is intended for fixed
		/// catalogs only, which have a fixed number of entries and values.
		/// </summary>
		Code = 3
	}
}
