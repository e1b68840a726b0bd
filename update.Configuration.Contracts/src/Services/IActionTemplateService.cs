namespace update.Configuration.Contracts.Services
{
	/// <summary>
	/// Unit service of the ActionTemplate units.
	/// </summary>
	public interface IActionTemplateService : IUnitService<ActionTemplate>
	{
	}
}
