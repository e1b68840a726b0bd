/*
 * Looks up an external catalog from a parameter string.
 */
namespace update.Configuration.Contracts
{
	public interface IExternalCatalogsProvider
	{
		ExternalCatalog TryGetExternalCatalog(string parameters);
	}
}
