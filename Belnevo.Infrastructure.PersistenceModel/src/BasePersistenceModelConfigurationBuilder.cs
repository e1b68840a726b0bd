namespace Belnevo.Infrastructure.PersistenceModel
{
    /// <summary>
    /// The base persistence model configuration builder
    /// </summary>
    /// <typeparam name="ConfigurationType">The persistence layer's configuration type</typeparam>
    public abstract class BasePersistenceModelConfigurationBuilder<ConfigurationType> : IPersistenceModelConfigurationBuilder<ConfigurationType>
    {
        /// <summary>
        /// Returns the persisted configuration object for the persistence technology in use
        /// </summary>
        public abstract ConfigurationType GetConfiguration(string databaseType);

        /// <summary>
        /// Configures the persistence database to be mapped
        /// </summary>
        protected abstract void ConfigureDatabase(string databaseType, string connectionStringName, string connectionString, string defaultSchema, string schemaPrefix);

        /// <summary>
        /// Performs common configuration for data logging and tracing.
        /// </summary>
        protected abstract void ConfigureLogging();

        /// <summary>
        /// Performs common configuration for cache provider.
        /// </summary>
        protected abstract void ConfigureOrmCacheProvider();

        /// <summary>
        /// Configures the entity mappings according to the convention defined.
        /// </summary>
        protected abstract void ConfigureEntityMappings();

        /// <summary>
        /// Builds the configuration and mapping apparatus needed for this persistence model adaptation.
        /// </summary>
        /// <param name="databaseType">The database type which specifies the syntax used for SQL generation.</param>
        /// <param name="connectionStringName">The configuration file connection string name</param>
        /// <param name="connectionString">The connection string to be used (only)</param>
        /// <param name="defaultSchema">The schema tou want to use</param>
        /// <param name="schemaPrefix">Some databases define a catalog as summary of database/schema relationship</param>
        public void BuildConfiguration(string databaseType, string connectionStringName, string connectionString, string defaultSchema, string schemaPrefix)
        {
            // Database setup runs first so that logging and the cache provider are configured
            // against a database that is already chosen. ConfigureEntityMappings is never called
            // here, so a derived builder must call it itself, for example from GetConfiguration or
            // after this method returns.
            this.ConfigureDatabase(databaseType, connectionStringName, connectionString, defaultSchema, schemaPrefix);
            this.ConfigureLogging();
            this.ConfigureOrmCacheProvider();
        }
    }
}
