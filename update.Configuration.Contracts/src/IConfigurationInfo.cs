/*
 * Read-only descriptive data of a configuration, including its parent's ID and updateability.
 */
namespace update.Configuration.Contracts
{
	public interface IConfigurationInfo
	{
		int Id { get; }
		string Name { get; }
		int ParentId { get; }
		string Description { get; }
		string OfflineName { get; }
		bool IsUpdateable { get; }
	}
}
