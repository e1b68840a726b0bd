namespace update.Configuration.Contracts.Services
{
	/// <summary>
	/// Unit service of the TextEntry units.
	/// </summary>
	public interface ITextEntryService : IUnitService<TextEntry>
	{
	}
}
