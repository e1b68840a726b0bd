namespace update.Configuration.Contracts.Services
{
	/// <summary>
	/// Unit service of the WebConfigLayout units.
	/// </summary>
	public interface IWebConfigLayoutService : IUnitService<WebConfigLayout>
	{
	}
}
