namespace update.Configuration.Contracts.Services
{
	/// <summary>
	/// Unit service of the SearchAndList units.
	/// </summary>
	public interface ISearchAndListService : IUnitService<SearchAndList>
	{
	}
}
