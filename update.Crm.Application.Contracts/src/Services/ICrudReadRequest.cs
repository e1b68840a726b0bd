/*
 * A request that reads the named Fields of one record, with read options.
 */
using update.Crm.Contracts.BusinessObjects;

namespace update.Crm.Contracts.Services
{
	public interface ICrudReadRequest : ICrudRequest
		{
		RecordUid Uid { get; }
		string[] Fields { get; }
		CrudReadOptions Options { get; }
		}
}
