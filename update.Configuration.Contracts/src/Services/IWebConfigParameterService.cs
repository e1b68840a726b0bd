namespace update.Configuration.Contracts.Services
{
	/// <summary>
	/// Unit service of the WebConfigParameter units.
	/// </summary>
	public interface IWebConfigParameterService : IUnitService<WebConfigParameter>
	{
	}
}
