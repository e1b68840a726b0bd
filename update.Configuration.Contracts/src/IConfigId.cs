/*
 * Exposes a configuration's numeric ID, the base that IConfigIdHierarchy extends.
 */
namespace update.Configuration.Contracts
{
	public interface IConfigId
	{
		int ConfigId { get; }
	}
}
