/*
 * Returns an object for a data source request, given a service locator.
 */
using update.Lib.Contracts.Services;

namespace update.Web.Base.Contracts.Services
{
	public interface IDataSource
	{
		object GetData(IServiceLocator services, DataSourceRequest request);
	}
}
