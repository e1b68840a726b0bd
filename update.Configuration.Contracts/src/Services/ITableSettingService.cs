namespace update.Configuration.Contracts.Services
{
	/// <summary>
	/// Unit service of the TableSetting units.
	/// </summary>
	public interface ITableSettingService : IUnitService<TableSetting>
	{
	}
}
