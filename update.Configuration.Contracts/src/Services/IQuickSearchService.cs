namespace update.Configuration.Contracts.Services
{
	/// <summary>
	/// Unit service of the QuickSearch units.
	/// </summary>
	public interface IQuickSearchService : IUnitService<QuickSearch>
	{
	}
}
