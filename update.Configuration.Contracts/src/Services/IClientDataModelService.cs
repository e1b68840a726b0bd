/*
 * Client data model unit service that adds a lookup by name, scope and merge switch.
 */
namespace update.Configuration.Contracts.Services
{
	public interface IClientDataModelService: IUnitService<ClientDataModel>
	{
		ClientDataModel GetDataModel(string name, UnitLookupOptions scope, bool merge);
	}
}
