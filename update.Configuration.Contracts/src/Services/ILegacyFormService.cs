namespace update.Configuration.Contracts.Services
{
	/// <summary>
	/// Unit service of the LegacyForm units.
	/// </summary>
	public interface ILegacyFormService : IUnitService<LegacyForm>
	{
	}
}
