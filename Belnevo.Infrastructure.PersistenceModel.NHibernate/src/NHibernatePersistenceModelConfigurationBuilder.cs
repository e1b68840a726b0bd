/*
 * Builds an NHibernate Configuration in two stages. ConfigureDatabase creates a new Configuration
 * with dialect, driver, connection and default schema. GetConfiguration then adds the HBM and
 * Fluent mappings of the assemblies that derived classes list, but only on its first call after
 * each ConfigureDatabase. The configuration field and the mappingsConfigured flag are the state
 * shared between those calls, so ConfigureDatabase must run first. Second-level and query caches
 * are switched off.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Belnevo.Infrastructure.Diagnostics.Logging;
using FluentNHibernate.Cfg;
using global::NHibernate.Cfg;
using global::NHibernate.Dialect;
using global::NHibernate.Driver;
using Environment = global::NHibernate.Cfg.Environment;

namespace Belnevo.Infrastructure.PersistenceModel.NHibernate
{
    /// <summary>
    /// Builds the NHibernate configuration: dialect and driver by database type ("SqlServer", "Oracle" or
    /// "Postgres"), the connection, the default schema, and the HBM and Fluent mappings of the listed assemblies.
    /// </summary>
    public abstract class NHibernatePersistenceModelConfigurationBuilder : BasePersistenceModelConfigurationBuilder<Configuration>
    {
        /// <summary>
        /// Replaced by each ConfigureDatabase call, so anything set on the previous instance is
        /// dropped.
        /// </summary>
        private Configuration configuration;
        /// <summary>
        /// Set once mappings are on the current configuration; without it a second GetConfiguration
        /// would add the same mappings again.
        /// </summary>
        private bool mappingsConfigured;

        protected NHibernatePersistenceModelConfigurationBuilder(ILogger<NHibernatePersistenceModelConfigurationBuilder> logger)
        {
            this.Logger = logger;
        }

        protected ILogger<NHibernatePersistenceModelConfigurationBuilder> Logger { get; private set; }

        /// <summary>
        /// Returns the configuration with its entity mappings, which the base builder leaves to this class.
        /// </summary>
        public override Configuration GetConfiguration(string databaseType)
        {
            if (!this.mappingsConfigured)
            {
                this.ConfigureEntityMappings();
                this.mappingsConfigured = true;
                this.Logger.Debug("NHibernate configuration for database type {0} built.", databaseType);
            }

            return this.configuration;
        }

        protected override void ConfigureDatabase(string databaseType, string connectionStringName, string connectionString, string defaultSchema, string schemaPrefix)
        {
            this.configuration = new Configuration();
            // A fresh configuration has no mappings yet, so the flag must drop back even if the
            // previous one was already mapped.
            this.mappingsConfigured = false;
            this.configuration.DataBaseIntegration(db =>
            {
                // Matched exactly and case-sensitively: "Postgres" selects the PostgreSQL 8.3
                // dialect with the Npgsql driver, while "postgres" or null falls to the default
                // case and throws NotSupportedException.
                switch (databaseType)
                {
                    case "SqlServer":
                        db.Dialect<MsSql2012Dialect>();
                        db.Driver<SqlClientDriver>();
                        break;
                    case "Oracle":
                        db.Dialect<Oracle10gDialect>();
                        db.Driver<OracleManagedDataClientDriver>();
                        break;
                    case "Postgres":
                        db.Dialect<PostgreSQL83Dialect>();
                        db.Driver<NpgsqlDriver>();
                        break;
                    default:
                        throw new NotSupportedException(string.Format("Database type '{0}' is not supported.", databaseType));
                }

                // A non-empty connection string wins; the named connection string is used only
                // when it is null or empty.
                if (!string.IsNullOrEmpty(connectionString))
                    db.ConnectionString = connectionString;
                else
                    db.ConnectionStringName = connectionStringName;
            });

            // Oracle works in the connecting user's schema, its names carry the prefix instead.
            if (databaseType != "Oracle" && !string.IsNullOrEmpty(defaultSchema))
                this.configuration.SetProperty(Environment.DefaultSchema, defaultSchema);
        }

        protected override void ConfigureLogging()
        {
            // NHibernate keeps its own logging unless a derived builder routes it elsewhere.
        }

        protected override void ConfigureOrmCacheProvider()
        {
            // Both caches are off for every database type unless a derived class overrides this
            // method.
            this.configuration.SetProperty(Environment.UseSecondLevelCache, "false");
            this.configuration.SetProperty(Environment.UseQueryCache, "false");
        }

        protected override void ConfigureEntityMappings()
        {
            // Fluently.Configure wraps the existing configuration, and BuildConfiguration applies
            // the mappings to that same object, which is why its return value is not kept.
            Fluently.Configure(this.configuration)
                .Mappings(m =>
                {
                    foreach (var assembly in this.EnumerateAssembliesWithHbmMappings())
                        m.HbmMappings.AddFromAssembly(assembly);
                    foreach (var assembly in this.EnumerateAssembliesWithFluentMappings())
                        m.FluentMappings.AddFromAssembly(assembly);
                })
                .BuildConfiguration();
        }

        /// <summary>
        /// Returns no assemblies by default, so unless a derived class overrides one of these two
        /// methods no entity mappings are added.
        /// </summary>
        protected virtual IEnumerable<Assembly> EnumerateAssembliesWithHbmMappings()
        {
            return new Assembly[0];
        }

        protected virtual IEnumerable<Assembly> EnumerateAssembliesWithFluentMappings()
        {
            return new Assembly[0];
        }
    }
}
