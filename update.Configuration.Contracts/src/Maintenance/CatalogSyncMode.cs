namespace update.Configuration.Contracts.Maintenance
{
	/// <summary>
	/// Chooses the key used to match catalog values during sync; Auto (0) is the default.
	/// </summary>
	public enum CatalogSyncMode
	{
		Auto = 0,
		
		Text = 1,

		ExternalKey = 2,

		Code = 3,

		// The updater's mode of a catalog that has none of its own: Auto, resolved to Code or ExternalKey.
		NoChange = Auto,

		// Other names the callers use for the modes above.
		Default = Auto, Full = Text, Partial = ExternalKey, CrmKey = Code
	}
}
