using update.Lib.Contracts;

namespace update.Configuration.Contracts
{
	/// <summary>
	/// Registry of the external catalog providers, keyed by provider name.
	/// </summary>
	public interface IExternalCatalogsProviderRegistry : IProviderRegistry<string, IExternalCatalogsProvider>
	{
	}
}
