using FluentMigrator;
using System;

namespace Belnevo.NotificationsEngine.DatabaseModel.Migrations
{
    [Migration(2)]
    public class NotificationsEngineFieldChangesMigration : Migration
    {
        private const string BasicSchemaName = "NOTIF_ENG";

        public NotificationsEngineFieldChangesMigration(NotificationsEngineMigrationApplicationContext applicationContext)
        {
            ApplicationContext = applicationContext;
        }

        /// <summary>
        /// Context handed in by the runner's service provider.
        /// </summary>
        private object ApplicationContext { get; }

        /// <summary>
        /// Null if the runner was started without this context type; every property below then
        /// throws on access.
        /// </summary>
        private NotificationsEngineMigrationApplicationContext CurrentApplicationContext
        {
            get
            {
                return (ApplicationContext as NotificationsEngineMigrationApplicationContext);
            }
        }

        private string SchemaName
        {
            get
            {
                return GetSchemaName();
            }
        }

        /// <summary>
        /// SQL Server and PostgreSQL separate deployments by schema, so tables stay unprefixed
        /// there; Oracle puts the prefix on the table names instead.
        /// </summary>
        private string TablePrefix
        {
            get
            {
                if (CurrentApplicationContext.DatabaseType != DatabaseType.Oracle)
                {
                    return string.Empty;
                }

                return CurrentApplicationContext.SchemaPrefix;
            }
        }

        /// <summary>
        /// On SQL Server and PostgreSQL the prefix goes into the schema, e.g. "ACME" gives
        /// "ACME_NOTIF_ENG". On Oracle the schema is the connecting user, and empty when no user is set.
        /// </summary>
        private string GetSchemaName()
        {
            if (CurrentApplicationContext.DatabaseType != DatabaseType.Oracle)
            {
                if (string.IsNullOrEmpty(CurrentApplicationContext.SchemaPrefix))
                {
                    return BasicSchemaName;
                }
                else
                {
                    return string.Format("{0}_{1}", CurrentApplicationContext.SchemaPrefix, BasicSchemaName);
                }
            }
            else
            {
                if (string.IsNullOrEmpty(CurrentApplicationContext.UserId))
                {
                    return string.Empty;
                }
                else
                {
                    return CurrentApplicationContext.UserId;
                }
            }
        }

        public override void Up()
        {
            // Nullable so existing rows need no value when the column is added.
            Alter.TableWithPrefix("FieldChanges", TablePrefix).InSchema(SchemaName)
                .AddColumn("OldValue")
                    .AsString(CurrentApplicationContext.MaxStringLength).Nullable();
        }

        public override void Down()
        {
            // Must use the same prefix and schema as Up, or the column is looked up on a different
            // table.
            Delete.Column("OldValue")
                .FromTableWithPrefix("FieldChanges", TablePrefix).InSchema(SchemaName);
        }
    }
}
