namespace update.Configuration.Contracts.Services
{
	/// <summary>
	/// Unit service of the LegacyFormControl units.
	/// </summary>
	public interface IGenericControlService : IUnitService<LegacyFormControl>
	{
	}
}
