/*
 * A request that updates fields of the record given by Uid, with settable update options.
 */
using update.Crm.Contracts.BusinessObjects;

namespace update.Crm.Contracts.Services
{
	public interface ICrudUpdateRequest : ICrudWriteRequestBase, ICrudRequest
		{
		RecordUid Uid { get; }
		CrudUpdateOptions Options { get; set; }
		}
}
