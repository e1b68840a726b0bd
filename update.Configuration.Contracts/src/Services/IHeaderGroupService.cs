namespace update.Configuration.Contracts.Services
{
	/// <summary>
	/// Unit service of the HeaderGroup units.
	/// </summary>
	public interface IHeaderGroupService : IUnitService<HeaderGroup>
	{
	}
}
