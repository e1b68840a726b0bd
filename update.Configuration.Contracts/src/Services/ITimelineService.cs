namespace update.Configuration.Contracts.Services
{
	/// <summary>
	/// Unit service of the Timeline units.
	/// </summary>
	public interface ITimelineService : IUnitService<Timeline>
	{
	}
}
