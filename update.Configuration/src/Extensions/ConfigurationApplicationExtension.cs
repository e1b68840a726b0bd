using update.Configuration.Contracts;
using update.Configuration.Contracts.Services;
using update.Lib.Contracts;

namespace update.Configuration.Extensions
{
    /// <summary>Defines extension methods for <see cref="IConfigurationApplication" />.</summary>
    public static class ConfigurationApplicationExtension
    {
        /// <summary>Gets an IConfiguration object for model.</summary>
        /// <param name="application">The application to be extended.</param>
        /// <param name="name">The model name.</param>
        /// <param name="crmLanguage">The CRM language.</param>
        /// <returns>The model to be loaded; otherwise, <see langword="null" />.</returns>
        public static IConfiguration GetConfiguration(this IConfigurationApplication application, string name, LanguageUid crmLanguage)
        {
            // The model is resolved by name first; an unknown name returns null instead of
            // throwing.
            var info = application.CreateUnitService<IConfigurationInfoService>(null).GetUnit(name);
            return info != null ? application.GetConfiguration(info.Id, crmLanguage) : null;
        }
    }
}
