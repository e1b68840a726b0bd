/*
 * A CRUD result that also carries an IBusinessObject.
 */
using update.Crm.Contracts.BusinessObjects;

namespace update.Crm.Contracts.Services
{
	public interface ICrudResultWithBusinessObject : ICrudResult
		{
		IBusinessObject BusinessObject { get; }
		}
}
