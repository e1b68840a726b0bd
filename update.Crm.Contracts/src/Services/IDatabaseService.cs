/*
 * Exposes the database schema, asserts that it is available, and builds a schema from a service
 * locator.
 */
using update.Crm.Contracts.Schema;
using update.Lib.Contracts.Services;

namespace update.Crm.Contracts.Services
{
	public interface IDatabaseService
	{
		IDatabaseSchema Schema { get; }

		void AssertSchemaIsAvailable();

		IDatabaseSchema CreateDatabaseSchema(IServiceLocator services);
	}
}
