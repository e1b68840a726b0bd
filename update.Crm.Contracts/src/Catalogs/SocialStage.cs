namespace update.Crm.Contracts.Catalogs
{
    /// <summary>
    /// Provides a catalog of all supported social stages.
    /// </summary>
    [FixedCatalogAttribute(FixedCatalog.SocialStage)]
    public enum SocialStage
    {
		/// <summary>
		/// None is 0, the enum default; Finished is the highest stage.
		/// </summary>
		None = 0,
		Listen = 1,
		Understand = 2,
        Engage = 3,
        Process = 4,
        Feedback = 5,
        Finished = 6,
		Error = 7,
    }
}
