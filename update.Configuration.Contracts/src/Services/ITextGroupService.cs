namespace update.Configuration.Contracts.Services
{
	/// <summary>
	/// Unit service of the TextGroup units.
	/// </summary>
	public interface ITextGroupService : IUnitService<TextGroup>
	{
	}
}
