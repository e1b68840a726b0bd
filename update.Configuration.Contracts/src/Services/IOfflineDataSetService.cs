namespace update.Configuration.Contracts.Services
{
	/// <summary>
	/// Unit service of the OfflineDataSet units.
	/// </summary>
	public interface IOfflineDataSetService : IUnitService<OfflineDataSet>
	{
	}
}
