using System;
using Belnevo.NotificationsEngine.DatabaseModel.Migrations;
using FluentMigrator.Runner;
using FluentMigrator.Runner.Initialization;
using FluentMigrator.Runner.Processors;
using Microsoft.Extensions.DependencyInjection;
using Npgsql;

namespace Belnevo.NotificationsEngine.Tests
{
    /// <summary>A fresh PostgreSQL database for the run, created and migrated as the engine does at start-up.</summary>
    public class EngineDatabase
    {
        public static readonly string ConnectionString = Environment.GetEnvironmentVariable("NOTIF_TEST_DB")
            ?? "Host=127.0.0.1;Port=5432;Username=notif;Password=notif;Database=notif_test";

        public bool Created { get; }

        public EngineDatabase()
        {
            var builder = new NpgsqlConnectionStringBuilder(ConnectionString);
            var dbName = builder.Database;
            builder.Database = "postgres";
            using (var cn = new NpgsqlConnection(builder.ToString()))
            {
                cn.Open();
                using (var cmd = new NpgsqlCommand($"DROP DATABASE IF EXISTS \"{dbName}\" WITH (FORCE)", cn)) cmd.ExecuteNonQuery();
            }
            Created = !new PostgresDatabaseHelper().CreateIfNotExists(ConnectionString);
            Migrate();
        }

        /// <summary>The runner set-up the engine module needs on FluentMigrator 7: its context, the Postgres
        /// processor (names unquoted, so they fold to lower case as NHibernate's unquoted SQL does) and the
        /// migrations' namespace.</summary>
        public void Migrate()
        {
            var context = new NotificationsEngineMigrationApplicationContext { DatabaseType = DatabaseType.Postgres, MaxStringLength = 4000 };
            using (var provider = new ServiceCollection()
                .AddSingleton(context)
                .AddFluentMigratorCore()
                .ConfigureRunner(rb => rb.AddPostgres().WithGlobalConnectionString(ConnectionString)
                    .ScanIn(typeof(NotificationsEngineMigration).Assembly).For.Migrations().For.VersionTableMetaData())
                .Configure<TypeFilterOptions>(o => o.Namespace = typeof(NotificationsEngineMigration).Namespace)
                .Configure<ProcessorOptions>(o => { o.ProviderSwitches = "Force Quote=false"; o.Timeout = TimeSpan.FromSeconds(60); })
                .BuildServiceProvider(false))
            {
                provider.GetRequiredService<IMigrationRunner>().MigrateUp();
            }
        }

        public object Scalar(string sql)
        {
            using (var cn = new NpgsqlConnection(ConnectionString))
            {
                cn.Open();
                using (var cmd = new NpgsqlCommand(sql, cn)) return cmd.ExecuteScalar();
            }
        }
    }
}
