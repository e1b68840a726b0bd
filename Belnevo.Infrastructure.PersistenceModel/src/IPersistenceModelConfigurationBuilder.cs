namespace Belnevo.Infrastructure.PersistenceModel
{
    /// <summary>
    /// A builder that creates a configuration to map the persistence model's domain model to the underlying database.
    /// </summary>
    /// <typeparam name="ConfigurationType">The persistence layer's configuration type</typeparam>
    public interface IPersistenceModelConfigurationBuilder<ConfigurationType>
    {
        /// <summary>
        /// Returns the persisted configuration object for the persistence technology in use
        /// </summary>
        ConfigurationType GetConfiguration(string databaseType);

        /// <summary>
        /// Builds the configuration and mapping apparatus needed for this persistence model adaptation.
        /// </summary>
        /// <param name="databaseType">The database type which specifies the syntax used for SQL generation.</param>
        /// <param name="connectionStringName">The configuration file connection string name</param>
        /// <param name="connectionString">The connection string to be used (only)</param>
        /// <param name="defaultSchema">The schema tou want to use</param>
        /// <param name="schemaPrefix">Some databases define a catalog as summary of database/schema relationship</param>
        void BuildConfiguration(string databaseType, string connectionStringName, string connectionString, string defaultSchema, string schemaPrefix);
    }
}
