/*
 * Contract for any object that exposes a read-only integer VerticalId.
 */
namespace update.Configuration.Contracts
{
	public interface IVerticalId
	{
		int VerticalId { get; }
	}
}
