/*
 * Registry of external catalogs providers keyed by string name. The constructor sets the base
 * registry to create providers automatically and gives it a projection that prefixes each provider
 * name with a contract path.
 */
using update.Configuration.Contracts;

using update.Lib;
using update.Lib.Contracts;

namespace update.Configuration.Services
{
    [Export(typeof(IExternalCatalogsProviderRegistry), Scope = "update/Application/Configuration")]
    internal sealed class ExternalCatalogsProviderRegistry : ProviderRegistry<string, IExternalCatalogsProvider>, IExternalCatalogsProviderRegistry
    {
        public ExternalCatalogsProviderRegistry()
        {
            this.AutoCreateProviders = true;
            this.ProviderNameProjection = ProjectProviderNames;
        }

        /// <summary>
        /// For example, provider name "X" becomes
        /// "/update.Configuration.Contracts.IExternalCatalogsProvider/X".
        /// </summary>
        private static string ProjectProviderNames(string providerName)
        {
            return "/update.Configuration.Contracts.IExternalCatalogsProvider/" + providerName;
        }
    }
}
