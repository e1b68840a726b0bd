/*
 * Gives FluentMigrator the names of its version table, unique index and schema, based on the
 * database type in a migration context. The context is resolved lazily from ApplicationContext,
 * which is either a context instance or a string parsed as a DatabaseType, falling back to
 * SqlServer. Non-Oracle databases get a derived schema name and unprefixed objects. Oracle uses
 * the user id as its schema and prefixes the table and index names instead.
 */
using System;
using System.Data.Common;
using FluentMigrator;
using FluentMigrator.Runner.VersionTableInfo;

namespace Belnevo.NotificationsEngine.DatabaseModel.Migrations
{
    [VersionTableMetaData]
    public class VersionTable : DefaultVersionTableMetaData
    {
        private const string BasicSchemaName = "NOTIF_ENG";
        private NotificationsEngineMigrationApplicationContext currentApplicationContext = null;
        private string notEngSchemaName = null;

        public override string SchemaName
        {
            // The schema name is computed once and cached; GetSchemaName never returns null, so
            // later reads reuse the first result.
            get { return notEngSchemaName ?? (notEngSchemaName = GetSchemaName()); }
        }


        public override string TableName
        {
            get { return ApplyPrefix(base.TableName); }
        }

        public override string UniqueIndexName
        {
            get { return ApplyPrefix(base.UniqueIndexName); }
        }

        private NotificationsEngineMigrationApplicationContext CurrentApplicationContext
        {
            get { return currentApplicationContext ?? (currentApplicationContext = GetCurrentApplicationContext()); }
        }

        
        private string TablePrefix
        {
            // SQL Server and PostgreSQL separate by schema, so only Oracle prefixes table names.
            get { return (CurrentApplicationContext.DatabaseType != DatabaseType.Oracle ? string.Empty : CurrentApplicationContext.SchemaPrefix); }
        }


        private string GetSchemaName()
        {
            if (CurrentApplicationContext.DatabaseType != DatabaseType.Oracle)
                return (string.IsNullOrEmpty(CurrentApplicationContext.SchemaPrefix) ? BasicSchemaName : $"{ CurrentApplicationContext.SchemaPrefix }_{ BasicSchemaName }");
            return (string.IsNullOrEmpty(CurrentApplicationContext.UserId) ? string.Empty : CurrentApplicationContext.UserId);
        }

        private NotificationsEngineMigrationApplicationContext GetCurrentApplicationContext()
        {
            NotificationsEngineMigrationApplicationContext context = null;
            context = ApplicationContext as NotificationsEngineMigrationApplicationContext;
            if (context == null)
            {
                string contextSource = ApplicationContext as string;
                if (contextSource == null)  contextSource = DatabaseType.SqlServer.ToString();
                DatabaseType dbType;
                if (!Enum.TryParse(contextSource, out dbType)) dbType = DatabaseType.SqlServer;
                // Only a context built from a string lowers the length for Oracle; a supplied
                // context instance keeps 4000.
                if (dbType == DatabaseType.Oracle) maxStringLen = 2000;
                // The fallback context has no UserId, so on Oracle the schema name comes out
                // empty.
                context = new NotificationsEngineMigrationApplicationContext()
                {
                    DatabaseType = dbType,
                    SchemaPrefix = "NE"
                };
            }
            return context;
        }

        private string ApplyPrefix(string objectName)
        {
            // On Oracle with prefix "NE", a base name X becomes "NE_X".
            return (string.IsNullOrEmpty(TablePrefix) ? objectName : $"{TablePrefix}_{objectName}");
        }

        /// <summary>
        /// This reads 4000 until the context has been resolved through one of the name properties.
        /// </summary>
        public int MaxStringLength { get { return maxStringLen; } }
        private int maxStringLen = 4000;

        public VersionTable(NotificationsEngineMigrationApplicationContext applicationContext)
        {
            ApplicationContext = applicationContext;
        }

        /// <summary>
        /// Context handed in by the runner's service provider.
        /// </summary>
        private object ApplicationContext { get; }
    }
}
