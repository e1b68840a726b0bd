namespace update.Configuration.Contracts.Services
{
	/// <summary>
	/// Unit service of the ProcessAsk units.
	/// </summary>
	public interface IProcessAskService : IUnitService<ProcessAsk>
	{
	}
}
