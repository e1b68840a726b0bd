/*
 * Builds the notifications engine's Autofac setup: loading the module first brings the database
 * schema up to date and then registers the logger source, domain, service, mapping and persistence
 * components. The same connection arguments drive both steps. The migration step picks a
 * connection string and database type, creates the database if needed, and runs FluentMigrator
 * migrations in a private service provider that is disposed afterwards. Registrations happen only
 * after migrations succeed, because any exception from ExecuteDatabaseMigrations leaves Load
 * before the first Register call.
 */
using System.Configuration;
using System.Data.SqlClient;
using System.Reflection;
using System.Runtime.InteropServices;
using Belnevo.Infrastructure;
using Belnevo.NotificationsEngine.DatabaseModel.Migrations;
using Belnevo.NotificationsEngine.DomainModel;
using Belnevo.NotificationsEngine.DomainModel.Impl;
using Belnevo.NotificationsEngine.PersistenceModel.NHibernate.Repositories;
using Belnevo.NotificationsEngine.PersistenceModel.NHibernate.Specifications;
using Belnevo.NotificationsEngine.ServiceModel;
using Belnevo.NotificationsEngine.ServiceModel.Impl;
using Autofac;
using AutoMapper;
using NHibernate.Cfg;
using Belnevo.Infrastructure.PersistenceModel;
using Belnevo.Infrastructure.PersistenceModel.Autofac.Specifications;
using Belnevo.Infrastructure.PersistenceModel.NHibernate;
using Belnevo.Infrastructure.PersistenceModel.Specifications;
using Belnevo.NotificationsEngine.PersistenceModel.NHibernate;
using Belnevo.NotificationsEngine.PersistenceModel.Repositories;
using Belnevo.NotificationsEngine.PersistenceModel.Specifications;
using FluentMigrator;
using FluentMigrator.Runner;
using FluentMigrator.Runner.Announcers;
using FluentMigrator.Runner.Initialization;
using FluentMigrator.Runner.Processors;
using FluentMigrator.Runner.Processors.Oracle;
using FluentMigrator.Runner.Processors.SqlServer;
using System;
using Belnevo.NotificationsEngine.ServiceModel.Impl.Mappings;
using Microsoft.Extensions.DependencyInjection;
using Npgsql;

namespace Belnevo.NotificationsEngine.ApplicationModel
{
    /// <summary>
    /// Notifications engine autofac module
    /// </summary>
    public class NotificationsEngineModule : Autofac.Module
    {
        /// <summary>
        /// Migration options
        /// </summary>
        public class MigrationOptions : IMigrationProcessorOptions
        {
            /// <summary>
            /// When set to false script is actually executed.
            /// </summary>
            public bool PreviewOnly { get; set; }

            /// <summary>
            /// Not used.
            /// </summary>
            public string ProviderSwitches { get; set; }

            /// <summary>
            /// Command timeout in seconds
            /// </summary>
            public int? Timeout { get; set; }
        }


        /// <summary>
        /// Passed with factoryName to Log4NetRegistrationSource in Load, which initializes its
        /// logger factory from them.
        /// </summary>
        private readonly string configFilename;
        private readonly string factoryName;
        /// <summary>
        /// Read by both ExecuteDatabaseMigrations and the unit-of-work factory parameters, so it
        /// must be non-null before Load runs.
        /// </summary>
        private readonly NotificationsEngineDatabaseConnectionArgs connectionArgs;
        /// <summary>
        /// Registered as an instance in Load, so components can take a Func&lt;IContainer&gt;
        /// dependency.
        /// </summary>
        private Func<IContainer> containerFactory;
        /// <summary>
        /// Combined with SchemaPrefix for the unit-of-work factory's default schema: prefix "DEV"
        /// gives "DEV_NOTIF_ENG", while a null or empty prefix gives "NOTIF_ENG".
        /// </summary>
        private string baseSchema = "NOTIF_ENG";


        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="configFilename">Logger config filename</param>
        /// <param name="factoryName">Logger factory name</param>
        /// <param name="connectionArgs">Database connection arguments</param>
        /// <param name="containerFactory">Container factory</param>
        public NotificationsEngineModule(string configFilename, string factoryName,  NotificationsEngineDatabaseConnectionArgs connectionArgs, Func<IContainer> containerFactory)
        {
            // Values are stored as given, with no null checks; a null connectionArgs fails only
            // when Load dereferences it.
            this.configFilename = configFilename;
            this.factoryName = factoryName;
            this.connectionArgs = connectionArgs;
            this.containerFactory = containerFactory;
        }


        /// <summary>
        /// Configuration of the module
        /// </summary>
        /// <param name="containerBuilder">Container builder</param>
		protected override void Load(ContainerBuilder containerBuilder)
        {
            #region Migrations notification engine

            // Runs on every Load, before anything is registered, so a migration failure means the
            // module registers nothing.
            ExecuteDatabaseMigrations();

            #endregion
            #region Module DI

            // Infrastructure

            containerBuilder.RegisterInstance(containerFactory);

            // Logger
            containerBuilder.RegisterSource(new Log4NetRegistrationSource(configFilename, factoryName));

            // Domain Model

            containerBuilder.RegisterType<SystemDateTimeProvider>().As<IDateTimeProvider>().WithParameter("useUtc", false).WithParameter("standartFormat", "MM/dd/yyyy hh:mm:ss").InstancePerDependency();
            // Each InstancePerDependency registration here yields a new object on every resolve,
            // so these components keep no state between callers.
            containerBuilder.RegisterType<DefaultWatchlistSubscriber>().As<IWatchlistSubscriber>().InstancePerDependency();
            containerBuilder.RegisterType<DefaultWatchlistSubscriptionsFinder>().As<IWatchlistSubscriptionsFinder>().InstancePerDependency();
            containerBuilder.RegisterType<DefaultNotificationPublisher>().As<INotificationPublisher>().InstancePerDependency();
            containerBuilder.RegisterType<DefaultNotificationsRetriever>().As<INotificationsRetriever>().InstancePerDependency();
            containerBuilder.RegisterType<DefaultNotificationsManager>().As<INotificationsManager>().InstancePerDependency();
            containerBuilder.RegisterType<DefaultEmailMessagesFinder>().As<IEmailMessagesFinder>().InstancePerDependency();
            containerBuilder.RegisterType<DefaultEmailMessagesProcessor>().As<IEmailMessagesProcessor>().InstancePerDependency();

            // Service Model
            containerBuilder.RegisterType<WatchlistSubscriptionsManagerChannel>().As<IWatchlistSubscriptionsManager>().InstancePerDependency();
            // Each channel is mapped to one service interface and is created anew for each
            // resolve, like the domain components above.
            containerBuilder.RegisterType<WatchlistSubscriptionsRetrieverChannel>().As<IWatchlistSubscriptionsRetriever>().InstancePerDependency();
            containerBuilder.RegisterType<ChangesNotifierChannel>().As<IChangesNotifier>().InstancePerDependency();
            containerBuilder.RegisterType<ChangeNotificationsInboxChannel>().As<IChangeNotificationsInbox>().InstancePerDependency();
            containerBuilder.RegisterType<ChangeNotificationsManagerChannel>().As<IChangeNotificationsManager>().InstancePerDependency();
            containerBuilder.RegisterType<EmailMessagesRetrieverChannel>().As<IEmailMessagesRetriever>().InstancePerDependency();
            containerBuilder.RegisterType<EmailSendProcessorChannel>().As<IEmailSendProcessor>().InstancePerDependency();

            // AutoMapper
            var mapperConfig = new MapperConfiguration(cfg => { cfg.AddProfile<NotificationEngineServiceModelMappingProfile>(); });
            // The configuration is built once per Load, but with the default lifetime each resolve
            // of IMapper calls CreateMapper again on that shared configuration.
            containerBuilder.Register(c => mapperConfig.CreateMapper()).As<IMapper>();

            // Persistence Model
            containerBuilder.RegisterType<NotificationsEngineNHibernatePersistenceModelConfigurationBuilder>()
                .As<IPersistenceModelConfigurationBuilder<NHibernate.Cfg.Configuration>>().SingleInstance();

            // One shared convertor for the whole container.
            containerBuilder.RegisterType<NHibernateUnitOfWorkConvertor>().As<IUnitOfWorkConvertor>().SingleInstance();
            // No lifetime is given, so Autofac's default applies and each resolve builds a new
            // locator.
            containerBuilder.RegisterType<AutofacSpecificationLocator>().As<ISpecificationLocator>();
            // The parameters are matched to constructor parameters by name, so each string here
            // must equal the factory's parameter name. The single factory instance holds the
            // connection and session-pool settings for the container's lifetime.
            containerBuilder.RegisterType<NHibernateUnitOfWorkFactory>().As<IUnitOfWorkFactory>()
                .WithParameter("databaseType", connectionArgs.DatabaseType)
                .WithParameter("connectionStringName", connectionArgs.ConnectionStringName)
                .WithParameter("connectionString", connectionArgs.ConnectionString)
                .WithParameter("defaultSchema", string.IsNullOrEmpty(connectionArgs.SchemaPrefix) ? baseSchema : $"{connectionArgs.SchemaPrefix}_{baseSchema}")
                .WithParameter("schemaPrefix", connectionArgs.SchemaPrefix)
                .WithParameter("maxSessionPoolSize", connectionArgs.NHibernateSessionPoolLimit)
                .WithParameter("sessionTimeout", connectionArgs.NHibernateSessionTimeout)
                .SingleInstance();

            // Exposed as the type BeginUnitOfWork returns. Each lifetime scope calls it once, and
            // every component in that scope that depends on that type gets the same unit of work,
            // which the scope then owns.
            containerBuilder.Register(c => c.Resolve<IUnitOfWorkFactory>().BeginUnitOfWork()).InstancePerLifetimeScope();
            // Repositories and specifications are per dependency, so a new one is built each time
            // they are resolved.
            containerBuilder.RegisterType<WatchlistSubscriptionsRepository>().As<IWatchlistSubscriptionsRepository>().InstancePerDependency();
            containerBuilder.RegisterType<ChangeNotificationsRepository>().As<IChangeNotificationsRepository>().InstancePerDependency();
            containerBuilder.RegisterType<EmailMessagesRepository>().As<IEmailMessagesRepository>().InstancePerDependency();
            containerBuilder.RegisterType<WatchlistSubscriptionQueryableSpecification>().As<IWatchlistSubscriptionSpecification>().InstancePerDependency();
            containerBuilder.RegisterType<ChangeNotificationQueryableSpecification>().As<IChangeNotificationSpecification>().InstancePerDependency();
            containerBuilder.RegisterType<EmailMessageQueryableSpecification>().As<IEmailMessageSpecification>().InstancePerDependency();

            #endregion
        }

        /// <summary>
        /// Executes database migrations
        /// </summary>
        public void ExecuteDatabaseMigrations()
        {
            // An explicit connection string wins; DatabaseType is only read on that path, and an
            // unparsable value falls back to SqlServer.
            string connectionString = null;
            // Default used when the explicit-string path cannot parse a type and when the config
            // provider name is not recognized.
            DatabaseModel.Migrations.DatabaseType databaseType = DatabaseModel.Migrations.DatabaseType.SqlServer;

            // Whitespace counts as a connection string here, since only null or empty is rejected.
            if (!string.IsNullOrEmpty(connectionArgs.ConnectionString))
            {
                connectionString = connectionArgs.ConnectionString;

                // Enum.TryParse is case-sensitive here, so "oracle" fails where a matching-case
                // name would succeed, and null fails. A numeric string parses even if it is not a
                // defined value, which then ends at the NotSupportedException below.
                if (!Enum.TryParse(connectionArgs.DatabaseType, out databaseType))
                {
                    // On failure TryParse leaves the enum's default value in the out variable, so
                    // SqlServer is set explicitly rather than relying on that default.
                    databaseType = DatabaseModel.Migrations.DatabaseType.SqlServer;
                }
            }
            
            // Without an explicit string the named entry from application config is used, else
            // the one from web config; the provider name of the entry used sets the database type.
            if (String.IsNullOrEmpty(connectionString))
            {
                // Reads the named entry from the application configuration.
                connectionString = ConfigurationManager.ConnectionStrings[connectionArgs.ConnectionStringName].ConnectionString;
                // Taken from the same entry. Unless the web config is consulted below, this is the
                // value the provider checks use.
                var providerName = ConfigurationManager.ConnectionStrings[connectionArgs.ConnectionStringName].ProviderName;

                // Only the web-config fallback requires a provider name; an unrecognized or missing
                // provider keeps SqlServer.
                if (String.IsNullOrEmpty(connectionString))
                {
                    // Reached only when the application-config entry yields no connection string.
                    connectionString = System.Web.Configuration.WebConfigurationManager
                        .ConnectionStrings[connectionArgs.ConnectionStringName].ConnectionString;
                    // Replaces the provider name read earlier, so the type check below uses the
                    // web-config entry.
                    providerName = System.Web.Configuration.WebConfigurationManager.ConnectionStrings[connectionArgs.ConnectionStringName].ProviderName;

                    // A missing provider would leave the database type undetermined, so this path
                    // stops with a configuration error instead.
                    if (String.IsNullOrEmpty(providerName))
                    {
                        throw new InvalidSystemConfigurationException(
                            string.Format(
                                "Notification engine connection provider name is mandatory but missing. Please define connection provider name for '{0}' and restart application.",
                                connectionArgs.ConnectionStringName));
                    }
                }

                // The comparison is exact and case-sensitive. Any other provider name keeps the
                // SqlServer default, so on the config path only SqlServer or Oracle can result,
                // and Postgres is reachable only through an explicit string whose DatabaseType
                // parses as Postgres.
                if (providerName == "System.Data.SqlClient")
                {
                    databaseType = DatabaseModel.Migrations.DatabaseType.SqlServer;
                }
                else if (providerName == "Oracle.ManagedDataAccess.Client")
                {
                    databaseType = DatabaseModel.Migrations.DatabaseType.Oracle;
                }
            }

            // Catches both paths: an empty explicit string that fell through to config, and config
            // entries that were also empty.
            if (String.IsNullOrEmpty(connectionString))
            {
                // The message names the connection string entry to define, taken from
                // ConnectionStringName.
                throw new InvalidSystemConfigurationException(string.Format("Notification engine connection string is mandatory but missing. Please define connection string with name '{0}' and restart application.", connectionArgs.ConnectionStringName));
            }

            // Both are assigned together in each branch below, and any other type throws, so
            // neither is null afterwards.
            IDatabaseHelper databaseHelper = null;
            Action<IMigrationRunnerBuilder> addMigrationProcessor = null;

            // Helper and processor must match the database type; SQL Server uses the 2012
            // processor, Oracle the managed provider and PostgreSQL the Npgsql one.
            if(databaseType == DatabaseModel.Migrations.DatabaseType.SqlServer)
            {
                // The helper's CreateIfNotExists below must target the same engine the runner
                // uses.
                databaseHelper = new SqlServerDatabaseHelper();
                // Selects the SQL Server 2012 processor for the runner configured below.
                addMigrationProcessor = rb => rb.AddSqlServer2012();
            }
            else if (databaseType == DatabaseModel.Migrations.DatabaseType.Oracle)
            {
                // Oracle pairs its own helper with the managed-client processor.
                databaseHelper = new OracleDatabaseHelper();
                // Selects the managed Oracle processor for the runner.
                addMigrationProcessor = rb => rb.AddOracleManaged();
            }
            else if (databaseType == DatabaseModel.Migrations.DatabaseType.Postgres)
            {
                // PostgreSQL pairs its own helper with the Postgres processor.
                databaseHelper = new PostgresDatabaseHelper();
                // Selects the Postgres processor for the runner.
                addMigrationProcessor = rb => rb.AddPostgres();
            }
            else
            {
                // Reached for any enum value other than the three handled, such as an undefined
                // numeric value parsed above.
                throw new NotSupportedException("Could not recognize dialect or provider of connection string");
            }

            // Runs before the runner connects, so the migrations find a database to connect to.
            databaseHelper.CreateIfNotExists(connectionString);

            // PostgreSQL strings are parsed with the Npgsql builder because their keywords differ.
            // Every other type, Oracle included, goes through SqlConnectionStringBuilder and its
            // UserID.
            var userId = databaseType == DatabaseModel.Migrations.DatabaseType.Postgres
                ? new NpgsqlConnectionStringBuilder(connectionString).Username
                : new SqlConnectionStringBuilder(connectionString).UserID;

            // Migrations and the version table take this context by constructor; Oracle gets a
            // 2000 maximum string length, the others 4000.
            var applicationContext = new NotificationsEngineMigrationApplicationContext
            {
                DatabaseType = databaseType,
                SchemaPrefix = connectionArgs.SchemaPrefix,
                UserId = userId,
                MaxStringLength = databaseType == DatabaseModel.Migrations.DatabaseType.Oracle ? 2000 : 4000
            };

            // Scripts are executed against the database, with a 60 second command timeout. On
            // PostgreSQL names stay unquoted, so they fold to lower case as NHibernate's SQL does.
            var options = new MigrationOptions
            {
                PreviewOnly = false,
                Timeout = 60,
                ProviderSwitches = databaseType == DatabaseModel.Migrations.DatabaseType.Postgres ? "Force Quote=false" : null
            };

            // A failure while running migrations is passed on, so the module does not load on a
            // missing or outdated schema.
            try
            {
                // No logger is added, so migration output is discarded. Only migrations in the
                // namespace of NotificationsEngineMigration are run.
                using (var serviceProvider = new ServiceCollection()
                    .AddSingleton(applicationContext)
                    .AddFluentMigratorCore()
                    .ConfigureRunner(rb => addMigrationProcessor(rb.WithGlobalConnectionString(connectionString)
                        .ScanIn(Assembly.GetAssembly(typeof(NotificationsEngineMigration))).For.Migrations().For.VersionTableMetaData()))
                    .Configure<TypeFilterOptions>(o => o.Namespace = typeof(NotificationsEngineMigration).Namespace)
                    .Configure<ProcessorOptions>(o =>
                    {
                        // False here, so the generated statements are run against the database
                        // rather than only produced.
                        o.PreviewOnly = options.PreviewOnly;
                        // "Force Quote=false" for PostgreSQL and null for the other types.
                        o.ProviderSwitches = options.ProviderSwitches;
                        // Timeout is set to 60 above, so Value cannot be null here; 60 becomes a
                        // TimeSpan of one minute.
                        o.Timeout = TimeSpan.FromSeconds(options.Timeout.Value);
                    })
                    .BuildServiceProvider(false))
                {
                    // Throws if the runner is not registered; AddFluentMigratorCore with
                    // ConfigureRunner provides it. The runner and its services are disposed with
                    // the provider at the end of the using block.
                    var migrationRunner = serviceProvider.GetRequiredService<IMigrationRunner>();

                    // Applies every migration not yet recorded as applied.
                    migrationRunner.MigrateUp();
                }
            }
            catch (Exception)
            {
                // A bare throw rethrows the same exception with its original stack trace, so
                // Load's caller sees the migration failure as it was raised.
                throw;
            }
        }

    }
}
