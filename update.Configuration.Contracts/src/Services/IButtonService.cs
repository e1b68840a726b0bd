namespace update.Configuration.Contracts.Services
{
	/// <summary>
	/// Unit service of the Button units.
	/// </summary>
	public interface IButtonService : IUnitService<Button>
	{
	}
}
