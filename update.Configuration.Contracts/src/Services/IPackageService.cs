namespace update.Configuration.Contracts.Services
{
	/// <summary>
	/// Unit service of the Package units.
	/// </summary>
	public interface IPackageService : IUnitService<Package>
	{
	}
}
