/*
 * A create request: the target info area, the fields to write from the base, and settable create
 * options.
 */
namespace update.Crm.Contracts.Services
{
	public interface ICrudCreateRequest : ICrudWriteRequestBase, ICrudRequest
		{
		string InfoAreaId { get; }
		CrudCreateOptions Options { get; set; }
		}
}
