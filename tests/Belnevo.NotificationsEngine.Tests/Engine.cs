/*
 * A shared xUnit fixture that drops the test database and builds the engine's Autofac container,
 * whose module recreates and migrates the database. Tests go through Call, which resolves a
 * channel interface in a fresh lifetime scope. Subscribe, Publish and Inbox wrap the common
 * requests with fixed author, email and field data. EngineCollection makes one Engine serve every
 * test class in the "engine" collection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autofac;
using Belnevo.NotificationsEngine.ApplicationModel;
using Belnevo.NotificationsEngine.ServiceModel;
using Xunit;

namespace Belnevo.NotificationsEngine.Tests
{
    /// <summary>
    /// A fresh database and the engine's container built from NotificationsEngineModule (Belnevo.NotificationsEngine.ApplicationModel) with the arguments
    /// update.Web's NotificationsEnginePlugIn passes; the module migrates the database and the tests call the channels (Belnevo.NotificationsEngine.ServiceModel.Impl).
    /// </summary>
    public class Engine : IDisposable
    {
        /// <summary>
        /// Property initializers run before the constructor body, so the database is dropped before
        /// Build lets the module migrate it.
        /// </summary>
        public EngineDatabase Database { get; } = new EngineDatabase();
        private readonly IContainer container;

        public Engine()
        {
            var configs = Directory.CreateDirectory(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Configs")).FullName;
            // Root level OFF silences the engine's logging; Build passes the module the relative
            // path to this file.
            File.WriteAllText(Path.Combine(configs, "log4net.config"), "<log4net><root><level value=\"OFF\" /></root></log4net>");
            container = Build();
        }

        /// <summary>Builds a container as the web plug-in's Load does; every build migrates the database again.</summary>
        public static IContainer Build()
        {
            // The lambda given to the module reads built when it is called, so it yields null
            // until b.Build() has returned and assigned it.
            IContainer built = null;
            var args = new NotificationsEngineDatabaseConnectionArgs
            {
                ConnectionString = EngineDatabase.ConnectionString, ConnectionStringName = "NotificationsEngine", DatabaseType = "Postgres",
                NHibernateSessionPoolLimit = 16, NHibernateSessionTimeout = 30000
            };
            var b = new ContainerBuilder();
            b.RegisterModule(new NotificationsEngineModule("Configs/log4net.config", "NotificationsEngine", args, () => built));
            return built = b.Build();
        }

        /// <summary>Runs one call in its own lifetime scope (one unit of work), as the web part calls the engine.</summary>
        public TResult Call<TService, TResult>(Func<TService, TResult> call)
        {
            // Anything resolved in the scope is disposed when the call returns, so each call is
            // its own unit of work and only the returned response outlives it.
            using (var scope = container.BeginLifetimeScope()) return call(scope.Resolve<TService>());
        }

        /// <summary>
        /// Field id 4 becomes a Text field named "Field4".
        /// </summary>
        public static List<FieldDefinitionDto> Fields(params long[] fields) =>
            fields.Select(f => new FieldDefinitionDto { FieldDefinitionId = f, FieldDefinitionName = "Field" + f, FieldDefinitionType = "Text" }).ToList();

        public WatchlistSubscriptionDto Subscribe(long user, string item, bool email = false, params long[] fields) =>
            Call<IWatchlistSubscriptionsManager, AddItemToWatchlistResponse>(m => m.AddItemToWatchlist(new AddItemToWatchlistRequest
            {
                Creator = user, CreatorUsername = "user" + user, CreatorFullName = "User " + user, CreatorEmail = $"user{user}@example.com",
                ItemToWatchIdentifier = item, WatchItemType = "Company", NotifyOn = fields.Length == 0 ? NotifyOnOptions.EveryChange : NotifyOnOptions.ChangeOnSpecificField,
                NotificationAreaType = NotificationAreaType.Dashboard | (email ? NotificationAreaType.Email : 0), NotifyOnSpecificFields = Fields(fields)
            })).CreatedWatchlistSubscriptionDetails;

        /// <summary>
        /// Each field id becomes a change from "old"+id to "new"+id; MaximumEmailSendAttempts 3 and
        /// the {0} tracking template are what EmailTests relies on.
        /// </summary>
        public IList<ChangeNotificationDto> Publish(string item, DateTime when, params long[] fields) =>
            Call<IChangesNotifier, NotifyAboutChangesResponse>(n => n.NotifyAboutChanges(new NotifyAboutChangesRequest
            {
                ChangedById = 99, ChangedByUsername = "author", ChangedByFullName = "The Author", ChangedItemIdentifier = item, ChangedItemType = "Company", DateOfChange = when,
                Changes = fields.Select(f => new FieldChangeDto { FieldDefinitionId = f, FieldDefinitionName = "Field" + f, FieldDefinitionType = "Text", OldValue = "old" + f, UpdatedValue = "new" + f }).ToList(),
                EmailFrom = "crm@example.com", EmailSubject = "Record changed", EmailBody = "<p>changed</p>", EmailIsHtml = true,
                EmailOpenTrackingUrl = "http://127.0.0.1/EmailTracker.ashx?emailMessageHash={0}", MaximumEmailSendAttempts = 3
            })).CreatedChangeNotifications;

        /// <summary>
        /// With onlyUnread true, only notifications not yet marked read are returned.
        /// </summary>
        public IList<ChangeNotificationDto> Inbox(long owner, bool onlyUnread = false) =>
            Call<IChangeNotificationsInbox, RetrieveAllMyNotificationsResponse>(i => i.RetrieveAllMyNotifications(new RetrieveAllMyNotificationsRequest { InboxOwner = owner, OnlyUnread = onlyUnread })).AllMyNotifications;

        public void Dispose() => container.Dispose();
    }

    /// <summary>
    /// xUnit creates one Engine for all classes in this collection and runs their tests one after
    /// another.
    /// </summary>
    [CollectionDefinition("engine")]
    public class EngineCollection : ICollectionFixture<Engine> { }
}
