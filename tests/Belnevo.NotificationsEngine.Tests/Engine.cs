using System;
using System.Collections.Generic;
using Autofac;
using Belnevo.Infrastructure.Diagnostics.Log4Net;
using Belnevo.Infrastructure.Diagnostics.Logging;
using Belnevo.Infrastructure.PersistenceModel;
using Belnevo.Infrastructure.PersistenceModel.Autofac.Specifications;
using Belnevo.Infrastructure.PersistenceModel.NHibernate;
using Belnevo.Infrastructure.PersistenceModel.Specifications;
using Belnevo.NotificationsEngine.DomainModel;
using Belnevo.NotificationsEngine.DomainModel.Impl;
using Belnevo.NotificationsEngine.EntityModel;
using Belnevo.NotificationsEngine.PersistenceModel.NHibernate;
using Belnevo.NotificationsEngine.PersistenceModel.NHibernate.Repositories;
using Belnevo.NotificationsEngine.PersistenceModel.NHibernate.Specifications;
using Belnevo.NotificationsEngine.PersistenceModel.Repositories;
using Belnevo.NotificationsEngine.PersistenceModel.Specifications;
using log4net;
using Xunit;

namespace Belnevo.NotificationsEngine.Tests
{
    /// <summary>
    /// The migrated database and a container joined as NotificationsEngineModule.Load (part 015) joins
    /// parts 017-020; the loggers come from part 007 without a log4net configuration file.
    /// </summary>
    public class Engine : IDisposable
    {
        public EngineDatabase Database { get; } = new EngineDatabase();
        private readonly IContainer container;

        public Engine()
        {
            IContainer built = null;
            Func<IContainer> containerFactory = () => built;
            var b = new ContainerBuilder();
            b.RegisterInstance(containerFactory);
            b.Register(c => LogManager.GetLogger(typeof(Engine))).As<ILog>();
            b.RegisterGeneric(typeof(Log4netLogger<>)).As(typeof(ILogger<>));
            b.Register(c => new Log4netLogger(c.Resolve<ILog>())).As<ILogger>();

            b.RegisterType<SystemDateTimeProvider>().As<IDateTimeProvider>().WithParameter("useUtc", false).WithParameter("standartFormat", "MM/dd/yyyy hh:mm:ss").InstancePerDependency();
            b.RegisterType<DefaultWatchlistSubscriber>().As<IWatchlistSubscriber>().InstancePerDependency();
            b.RegisterType<DefaultWatchlistSubscriptionsFinder>().As<IWatchlistSubscriptionsFinder>().InstancePerDependency();
            b.RegisterType<DefaultNotificationPublisher>().As<INotificationPublisher>().InstancePerDependency();
            b.RegisterType<DefaultNotificationsRetriever>().As<INotificationsRetriever>().InstancePerDependency();
            b.RegisterType<DefaultNotificationsManager>().As<INotificationsManager>().InstancePerDependency();
            b.RegisterType<DefaultEmailMessagesFinder>().As<IEmailMessagesFinder>().InstancePerDependency();
            b.RegisterType<DefaultEmailMessagesProcessor>().As<IEmailMessagesProcessor>().InstancePerDependency();

            b.RegisterType<NotificationsEngineNHibernatePersistenceModelConfigurationBuilder>()
                .As<IPersistenceModelConfigurationBuilder<NHibernate.Cfg.Configuration>>().SingleInstance();
            b.RegisterType<NHibernateUnitOfWorkConvertor>().As<IUnitOfWorkConvertor>().SingleInstance();
            b.RegisterType<AutofacSpecificationLocator>().As<ISpecificationLocator>();
            b.RegisterType<NHibernateUnitOfWorkFactory>().As<IUnitOfWorkFactory>()
                .WithParameter("databaseType", "Postgres")
                .WithParameter("connectionStringName", (string)null)
                .WithParameter("connectionString", EngineDatabase.ConnectionString)
                .WithParameter("defaultSchema", "NOTIF_ENG")
                .WithParameter("schemaPrefix", (string)null)
                .WithParameter("maxSessionPoolSize", 16L)
                .WithParameter("sessionTimeout", 30000L)
                .SingleInstance();
            b.Register(c => c.Resolve<IUnitOfWorkFactory>().BeginUnitOfWork()).InstancePerLifetimeScope();
            b.RegisterType<WatchlistSubscriptionsRepository>().As<IWatchlistSubscriptionsRepository>().InstancePerDependency();
            b.RegisterType<ChangeNotificationsRepository>().As<IChangeNotificationsRepository>().InstancePerDependency();
            b.RegisterType<EmailMessagesRepository>().As<IEmailMessagesRepository>().InstancePerDependency();
            b.RegisterType<WatchlistSubscriptionQueryableSpecification>().As<IWatchlistSubscriptionSpecification>().InstancePerDependency();
            b.RegisterType<ChangeNotificationQueryableSpecification>().As<IChangeNotificationSpecification>().InstancePerDependency();
            b.RegisterType<EmailMessageQueryableSpecification>().As<IEmailMessageSpecification>().InstancePerDependency();
            container = built = b.Build();
        }

        /// <summary>Runs one call in its own lifetime scope (one unit of work), as the web part calls the engine.</summary>
        public TResult Call<TService, TResult>(Func<TService, TResult> call)
        {
            using (var scope = container.BeginLifetimeScope()) return call(scope.Resolve<TService>());
        }

        public IWatchlistSubscription Subscribe(long user, string item, bool email = false, params long[] fields) =>
            Call<IWatchlistSubscriber, IWatchlistSubscription>(s => s.Subscribe(user, "user" + user, "User " + user, $"user{user}@example.com", item, "Company",
                fields.Length == 0 ? NotifyOnOptionEnumeration.EveryChange : NotifyOnOptionEnumeration.ChangeOnSpecificField,
                true, false, email, false, new List<FieldDefinition>(Array.ConvertAll(fields, f => new FieldDefinition { FieldDefinitionId = f, FieldDefinitionName = "Field" + f, FieldDefinitionType = "Text" }))));

        public IList<IChangeNotification> Publish(string item, DateTime when, params long[] fields) =>
            Call<INotificationPublisher, IList<IChangeNotification>>(p => p.PublishNotification(99, "author", "The Author", item, "Company", when,
                new List<FieldChange>(Array.ConvertAll(fields, f => new FieldChange { FieldDefinitionId = f, FieldDefinitionName = "Field" + f, FieldDefinitionType = "Text", OldValue = "old" + f, UpdatedValue = "new" + f })),
                "crm@example.com", "Record changed", "<p>changed</p>", true, "http://127.0.0.1/EmailTracker.ashx?emailMessageHash={0}", 3));

        public void Dispose() => container.Dispose();
    }

    [CollectionDefinition("engine")]
    public class EngineCollection : ICollectionFixture<Engine> { }
}
