/*
 * Checks the notification engine's schema migrations on the database of a shared Engine: the
 * tables, sequences and seed rows a fresh run leaves, that a second start-up applies nothing
 * twice, that a down migration in preview mode leaves the schema alone, and that a failed
 * migration or an unreachable configured provider makes the module's ExecuteDatabaseMigrations
 * throw. Postgres returns count(*) as bigint, hence the long expected values such as 7L.
 */
using System;
using Belnevo.NotificationsEngine.ApplicationModel;
using Belnevo.NotificationsEngine.DatabaseModel.Migrations;
using FluentMigrator.Runner;
using FluentMigrator.Runner.Processors;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace Belnevo.NotificationsEngine.Tests
{
    /// <summary>
    /// Tests in one xUnit collection share its fixture and do not run in parallel, so all four work
    /// on the same engine database and see each other's changes.
    /// </summary>
    [Collection("engine")]
    public class MigrationTests
    {
        private readonly EngineDatabase db;
        public MigrationTests(Engine engine) { db = engine.Database; }

        [Fact]
        public void FreshDatabaseIsCreatedAndMigratedOnceWithSeedRows()
        {
            Assert.Equal(7L, db.Scalar("SELECT count(*) FROM information_schema.tables WHERE table_schema='notif_eng'"));
            Assert.Equal(5L, db.Scalar("SELECT count(*) FROM information_schema.sequences WHERE sequence_schema='notif_eng'"));
            // Aggregated in notifyonoptionid order, so the two seed rows must also carry their ids
            // in this order.
            Assert.Equal("EveryChange,ChangeOnSpecificField", db.Scalar("SELECT string_agg(shortname, ',' ORDER BY notifyonoptionid) FROM notif_eng.notifyonoptions"));
            Assert.Equal(true, db.Scalar("SELECT column_default::boolean FROM information_schema.columns WHERE table_name='watchlistsubscriptions' AND column_name='isactive'"));
            // A non-null result means the oldvalue column exists.
            Assert.True(db.Scalar("SELECT 1 FROM information_schema.columns WHERE table_name='fieldchanges' AND column_name='oldvalue'") != null);

            // Every start-up migrates again: an existing database is kept and nothing is applied twice.
            Assert.True(new PostgresDatabaseHelper().CreateIfNotExists(EngineDatabase.ConnectionString));
            Engine.Build().Dispose();
            // Exactly versions 1 and 2 are recorded, once each, after the second start-up.
            Assert.Equal("1,2", db.Scalar("SELECT string_agg(version::text, ',' ORDER BY version) FROM notif_eng.versioninfo"));
        }

        [Fact]
        public void DownMigrationNamesTheTableOfEachKeyAndIndex()
        {
            // Previewed only: the statements are built and checked, and the database is left as it is.
            using (var provider = new ServiceCollection()
                .AddSingleton(new NotificationsEngineMigrationApplicationContext { DatabaseType = DatabaseType.Postgres, UserId = "notif", MaxStringLength = 4000 })
                .AddFluentMigratorCore()
                .ConfigureRunner(rb => rb.AddPostgres().WithGlobalConnectionString(EngineDatabase.ConnectionString)
                    .ScanIn(typeof(NotificationsEngineMigration).Assembly).For.Migrations().For.VersionTableMetaData())
                .Configure<ProcessorOptions>(o => { o.PreviewOnly = true; o.ProviderSwitches = "Force Quote=false"; })
                .BuildServiceProvider(false))
            {
                // With PreviewOnly set, the runner builds every down statement to version 0
                // without executing it.
                provider.GetRequiredService<IMigrationRunner>().MigrateDown(0);
            }
            // Still seven tables, so nothing of the preview reached the database.
            Assert.Equal(7L, db.Scalar("SELECT count(*) FROM information_schema.tables WHERE table_schema='notif_eng'"));
        }

        [Fact]
        public void FailedMigrationFailsTheModuleLoad()
        {
            // A table already in the schema of prefix "x" stands in the way of migration 1.
            db.Scalar("CREATE SCHEMA x_notif_eng; CREATE TABLE x_notif_eng.notifyonoptions (id int)");
            var args = new NotificationsEngineDatabaseConnectionArgs { ConnectionString = EngineDatabase.ConnectionString, DatabaseType = "Postgres", SchemaPrefix = "x" };
            // ThrowsAny passes for any exception type; the module's other constructor arguments
            // are null.
            Assert.ThrowsAny<Exception>(() => new NotificationsEngineModule(null, null, args, null).ExecuteDatabaseMigrations());
        }

        [Fact]
        public void ProviderNameOfTheApplicationConfigEntrySetsTheDatabaseType()
        {
            // App.config names Oracle's provider, so Oracle's helper is the one that fails to connect.
            var args = new NotificationsEngineDatabaseConnectionArgs { ConnectionStringName = "NotificationsEngineOracle" };
            // Only the connection string name is given, so the database type must come from that
            // App.config entry's provider name.
            var error = Assert.ThrowsAny<Exception>(() => new NotificationsEngineModule(null, null, args, null).ExecuteDatabaseMigrations());
            Assert.Contains("No Oracle database can be reached", error.Message);
        }
    }
}
