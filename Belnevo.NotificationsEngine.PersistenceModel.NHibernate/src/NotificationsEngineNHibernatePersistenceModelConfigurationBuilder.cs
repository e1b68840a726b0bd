/*
 * Configures this project's NHibernate persistence model on top of the shared builder base by
 * overriding four of its hooks. The database hook passes the schema prefix into the static
 * mapping-name helper for Oracle only, then hands over to the base with all arguments unchanged.
 * Both mapping hooks point mapping discovery at this project's own assembly. The logging hook
 * routes NHibernate's logging through a factory built from the injected container delegate.
 */
namespace Belnevo.NotificationsEngine.PersistenceModel.NHibernate
{
    using System.Collections.Generic;
    using System.Reflection;
    using Autofac;

    using Belnevo.Infrastructure.Diagnostics.Logging;
    using Belnevo.Infrastructure.PersistenceModel.NHibernate;
    using Belnevo.Infrastructure.PersistenceModel.NHibernate.Autofac.Logging;

    using global::NHibernate;

    using Mappings;
    using Repositories;
    using global::NHibernate.Cfg;
    using global::NHibernate.Dialect;
    using global::NHibernate.Driver;

    /// <summary>
    /// Builds NotificationsEngine NHibernate persistence model configuration.
    /// </summary>
    public class NotificationsEngineNHibernatePersistenceModelConfigurationBuilder : NHibernatePersistenceModelConfigurationBuilder
    {
        #region Fields

        /// <summary>
        /// This delegate is handed on to the NHibernate logger factory in ConfigureLogging. It is
        /// only stored here and never invoked by this class.
        /// </summary>
        private readonly System.Func<IContainer> containerResolver;

        #endregion

        #region  Constructor, Destructor

        /// <summary>
        /// Initializes a new instance of the <see cref="NotificationsEngineNHibernatePersistenceModelConfigurationBuilder"/> class.
        /// </summary>
        /// <param name="logger">The logger.</param>
        /// <param name="containerResolver">The container resolver.</param>
        public NotificationsEngineNHibernatePersistenceModelConfigurationBuilder(ILogger<NHibernatePersistenceModelConfigurationBuilder> logger, System.Func<IContainer> containerResolver)
            : base(logger)
        {
            this.containerResolver = containerResolver;
        }

        #endregion

        #region Overrides of PersistenceModelConfigurationBuilder

        protected override void ConfigureDatabase(string databaseType, string connectionStringName, string connectionString, string defaultSchema, string schemaPrefix)
        {
            // This is an exact, case-sensitive match, so any other value, such as "oracle", leaves
            // the helper's prefix as it was. That value is empty unless an earlier call set it.
            if (databaseType == "Oracle")
            {
                MappingKeysWithPrefixHelper.SetPrefix(schemaPrefix);
            }

            // Every database type reaches the base, Oracle included, and the base always receives
            // the original schemaPrefix.
            base.ConfigureDatabase(databaseType, connectionStringName, connectionString, defaultSchema, schemaPrefix);
        }

        /// <summary>
        /// Gets entity hbm assembly list.
        /// </summary>
        /// <value>Hbm assembly list.</value>
        protected override IEnumerable<Assembly> EnumerateAssembliesWithHbmMappings()
        {
            // The repository type only anchors the lookup of the assembly it lives in, which is
            // this project's assembly.
            return new List<Assembly>
                       {
                           typeof(WatchlistSubscriptionsRepository).Assembly
                       };
        }

        /// <summary>
        /// Gets entity Fluent mapping assembly list.
        /// </summary>
        /// <value>Fluent entity mapping assembly list.</value>
        protected override IEnumerable<Assembly> EnumerateAssembliesWithFluentMappings()
        {
            // This is the same assembly as the hbm list, so both hbm files and fluent mappings are
            // scanned from it.
            return new List<Assembly>
                       {
                           typeof(WatchlistSubscriptionsRepository).Assembly
                       };
        }

        protected override void ConfigureLogging()
        {
            // LoggerProvider is NHibernate's static entry point, so this sets the logger factory
            // for all NHibernate use in the process, not just for this builder.
            LoggerProvider.SetLoggersFactory(new NHibernateLoggerFactory(this.containerResolver));
        }

        #endregion
    }
}
