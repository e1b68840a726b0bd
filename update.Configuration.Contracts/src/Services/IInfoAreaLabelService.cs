namespace update.Configuration.Contracts.Services
{
	/// <summary>
	/// Unit service of the InfoAreaLabel units.
	/// </summary>
	public interface IInfoAreaLabelService : IUnitService<InfoAreaLabel>
	{
	}
}
