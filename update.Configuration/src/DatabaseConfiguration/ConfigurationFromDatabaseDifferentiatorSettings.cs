/*
 * Filtering is enabled only while Settings.Current.ConfigurationFromDatabase is false.
 */
namespace update.Configuration.DatabaseConfiguration {
	using update.Configuration.Differentiator;

	public class ConfigurationFromDatabaseDifferentiatorSettings : IDifferentiatorProviderSettings {
		public bool Enabled { get { return !Settings.Current.ConfigurationFromDatabase; } }
	}
}
