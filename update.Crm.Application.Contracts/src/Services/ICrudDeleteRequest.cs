/*
 * A request that deletes the single record identified by Uid.
 */
namespace update.Crm.Contracts.Services
{
	public interface ICrudDeleteRequest : ICrudRequest
		{
		RecordUid Uid { get; }
		}
}
