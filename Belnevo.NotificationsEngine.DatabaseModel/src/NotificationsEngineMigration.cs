/*
 * A FluentMigrator migration that builds the notifications storage: a lookup of notify-on options
 * seeded with two rows, watchlist subscriptions, their watched fields, change notifications,
 * per-field changes and queued email messages. Schema, table, sequence, key and index names depend
 * on the database type and prefix held by an application context, which is resolved once on first
 * use and cached. Up creates the schema, then the tables in dependency order, with a sequence and
 * foreign key for each table except the lookup. Down removes sequences, foreign keys, the unique
 * index, tables and finally the schema. Up sets the maxStringLen field before any column reads it.
 */
namespace Belnevo.NotificationsEngine.DatabaseModel.Migrations
{
    using System;

    using FluentMigrator;

    /// <summary>
    /// FluentMigrator records version 1 in its version table and runs this migration's Up or Down
    /// by that number.
    /// </summary>
    [Migration(1)]
    public class NotificationsEngineMigration : Migration
    {
        #region Basic Schema Name
        /// <summary>
        /// Base schema name; on SQL Server and PostgreSQL GetSchemaName puts the prefix and an
        /// underscore in front of it, while Oracle does not use it.
        /// </summary>
        private const string BasicSchemaName = "NOTIF_ENG";
        #endregion

        #region Fields
        /// <summary>
        /// Length for the long text columns (FieldChanges.UpdatedValue, EmailMessages.Body and
        /// EmailMessages.ErrorMessage); Up lowers it to 2000 on Oracle before any table is built,
        /// because each column builder reads the value at the moment it is called.
        /// </summary>
        private int maxStringLen = 4000;
        #endregion

        /// <summary>
        /// The context is stored untyped and interpreted later by GetCurrentApplicationContext, so
        /// a null argument does not fail here but yields a default SqlServer context with prefix
        /// "NE" on first use.
        /// </summary>
        public NotificationsEngineMigration(NotificationsEngineMigrationApplicationContext applicationContext)
        {
            this.ApplicationContext = applicationContext;
        }

        /// <summary>
        /// Context handed in by the runner's service provider.
        /// </summary>
        private object ApplicationContext { get; }

        #region Properties
        #region CurrentApplicationContext
        /// <summary>
        /// Backing field for the lazily resolved context; null until CurrentApplicationContext is
        /// first read.
        /// </summary>
        private NotificationsEngineMigrationApplicationContext currentApplicationContext;
        /// <summary>
        /// Every member that needs the database type, prefix or user goes through this property, so
        /// resolution happens once per migration instance.
        /// </summary>
        private NotificationsEngineMigrationApplicationContext CurrentApplicationContext
        {
            get
            {
                // The assignment inside the null-coalescing expression stores the resolved
                // context, so GetCurrentApplicationContext runs only on the first read.
                return this.currentApplicationContext ?? (this.currentApplicationContext = this.GetCurrentApplicationContext());
            }
        }
        #endregion

        #region NotEngSchemaName
        /// <summary>
        /// Cached schema name; an Oracle run with no UserId caches an empty string, which is not
        /// null, so it is not recomputed.
        /// </summary>
        private string notEngSchemaName;
        /// <summary>
        /// Used as the InSchema argument for every create, insert and delete in Up and Down.
        /// </summary>
        private string SchemaName
        {
            get
            {
                return this.notEngSchemaName ?? (this.notEngSchemaName = this.GetSchemaName());
            }
        }
        #endregion

        #region TablePrefix
        /// <summary>
        /// Empty on SQL Server and PostgreSQL because the prefix already sits in the schema name there. On Oracle
        /// the prefix is put on table, sequence, key and index names. The PK names below embed it
        /// directly, so on SQL Server they come out as, for example, "PK__NOS_ID" with a double
        /// underscore.
        /// </summary>
        private string TablePrefix => this.CurrentApplicationContext.DatabaseType == DatabaseType.Oracle
                                          ? this.CurrentApplicationContext.SchemaPrefix
                                          : string.Empty;
        #endregion
        #endregion

        /// <summary>
        /// On SQL Server and PostgreSQL the schema name carries the prefix, for example prefix "NE" gives
        /// "NE_NOTIF_ENG" and no prefix gives "NOTIF_ENG". On Oracle the schema is the
        /// connecting user's UserId, and the prefix goes on the object names instead (see
        /// TablePrefix).
        /// </summary>
        private string GetSchemaName()
        {
            // Any type other than Oracle takes the prefixed-schema route; with the fallback
            // context this gives "NE_NOTIF_ENG".
            if (this.CurrentApplicationContext.DatabaseType != DatabaseType.Oracle)
            {
                return string.IsNullOrEmpty(this.CurrentApplicationContext.SchemaPrefix)
                           ? BasicSchemaName
                           : $"{this.CurrentApplicationContext.SchemaPrefix}_{BasicSchemaName}";
            }

            // IsNullOrEmpty maps both null and empty UserId to an empty string, so the returned
            // name is never null.
            return string.IsNullOrEmpty(this.CurrentApplicationContext.UserId)
                       ? string.Empty
                       : this.CurrentApplicationContext.UserId;
        }

        /// <summary>
        /// Tables are created in dependency order: NotifyOnOptions before WatchlistSubscriptions,
        /// which precedes WatchSubscrFlds and ChangeNotifications, which in turn precedes
        /// FieldChanges and EmailMessages, so each foreign key finds its target table.
        /// </summary>
        public override void Up()
        {
            // Must come before the table builders below, since they read maxStringLen while
            // defining columns.
            if (this.CurrentApplicationContext.DatabaseType == DatabaseType.Oracle)
            {
                this.maxStringLen = 2000;
            }

            // The schema has to exist before any table or sequence is placed in it.
            this.CreateSchemaIfNotExists();
            this.CreateAndFillNotifyOnOptionsTable();
            this.CreateWatchlistSubscriptionsTable();
            this.CreateWatchSubscrFldsTable();
            this.CreateChangeNotificationsTable();
            this.CreateFieldChangesTable();
            this.CreateEmailMessagesTable();
        }

        /// <summary>
        /// Each name passed here has to match the one used in Up, with the same TablePrefix, or the
        /// delete targets an object that does not exist.
        /// </summary>
        public override void Down()
        {
            // The sequences are separate objects, not owned by the tables, so they are dropped on
            // their own.
            this.Delete.SequenceWithPrefix("WatchSubscrSeq", this.TablePrefix).InSchema(this.SchemaName);
            this.Delete.SequenceWithPrefix("WatchSubscrFieldSeq", this.TablePrefix).InSchema(this.SchemaName);
            this.Delete.SequenceWithPrefix("ChangeNotSeq", this.TablePrefix).InSchema(this.SchemaName);
            this.Delete.SequenceWithPrefix("FieldChangesSeq", this.TablePrefix).InSchema(this.SchemaName);
            this.Delete.SequenceWithPrefix("EmailMsgSeq", this.TablePrefix).InSchema(this.SchemaName);

            // All foreign keys go first, which lets the tables below be dropped in the listed
            // order even though NotifyOnOptions, for example, is still referenced by
            // WatchlistSubscriptions until FK_WS_TO_NO is removed.
            this.Delete.ForeignKeyWithPrefix("FK_WS_TO_NO", this.TablePrefix).OnTableWithPrefix("WatchlistSubscriptions", this.TablePrefix).InSchema(this.SchemaName);
            this.Delete.ForeignKeyWithPrefix("FK_WSF_ToWS", this.TablePrefix).OnTableWithPrefix("WatchSubscrFlds", this.TablePrefix).InSchema(this.SchemaName);
            this.Delete.ForeignKeyWithPrefix("FK_CN_ToWS", this.TablePrefix).OnTableWithPrefix("ChangeNotifications", this.TablePrefix).InSchema(this.SchemaName);
            this.Delete.ForeignKeyWithPrefix("FK_FC_ToCN", this.TablePrefix).OnTableWithPrefix("FieldChanges", this.TablePrefix).InSchema(this.SchemaName);
            this.Delete.ForeignKeyWithPrefix("FK_EM_ToCN", this.TablePrefix).OnTableWithPrefix("EmailMessages", this.TablePrefix).InSchema(this.SchemaName);

            // The unique index on WatchlistSubscriptions is dropped explicitly before its table.
            this.Delete.IndexWithPrefix("IX_UQ_WS_C_W_W", this.TablePrefix).OnTableWithPrefix("WatchlistSubscriptions", this.TablePrefix).InSchema(this.SchemaName);

            // After the keys are gone the table order no longer matters; this list follows the
            // creation order in Up.
            this.Delete.TableWithPrefix("NotifyOnOptions", this.TablePrefix).InSchema(this.SchemaName);
            this.Delete.TableWithPrefix("WatchlistSubscriptions", this.TablePrefix).InSchema(this.SchemaName);
            this.Delete.TableWithPrefix("WatchSubscrFlds", this.TablePrefix).InSchema(this.SchemaName);
            this.Delete.TableWithPrefix("ChangeNotifications", this.TablePrefix).InSchema(this.SchemaName);
            this.Delete.TableWithPrefix("FieldChanges", this.TablePrefix).InSchema(this.SchemaName);
            this.Delete.TableWithPrefix("EmailMessages", this.TablePrefix).InSchema(this.SchemaName);

            // On Oracle the schema is the connecting user's own, which Up never creates, so it is
            // kept; on SQL Server and PostgreSQL the schema belongs to this feature.
            if (this.CurrentApplicationContext.DatabaseType != DatabaseType.Oracle)
            {
                // Runs last, when every object created inside the schema has already been dropped.
                this.Delete.Schema(this.SchemaName);
            }
        }

        /// <summary>
        /// The existence check lets Up run against a schema that is already there. On Oracle the
        /// schema is the connecting user's own (an empty name when no UserId is given), so it is
        /// never created, as Down never deletes it.
        /// </summary>
        private void CreateSchemaIfNotExists()
        {
            // The Oracle test comes first, so with short-circuit evaluation the existence query is
            // never issued on Oracle.
            if (this.CurrentApplicationContext.DatabaseType != DatabaseType.Oracle && !this.Schema.Schema(this.SchemaName).Exists())
            {
                this.Create.Schema(this.SchemaName);
            }
        }

        /// <summary>
        /// The lookup table has no sequence; its ids are written explicitly by the inserts below.
        /// </summary>
        private void CreateAndFillNotifyOnOptionsTable()
        {
            // PK names embed TablePrefix; on Oracle with prefix "NE" this key becomes
            // "PK_NE_NOS_ID".
            this.Create.TableWithPrefix("NotifyOnOptions", this.TablePrefix)
                .InSchema(this.SchemaName)
                .WithColumn("NotifyOnOptionId")
                .AsInt64()
                .NotNullable()
                .PrimaryKey($"PK_{this.TablePrefix}_NOS_ID")
                .WithColumn("ShortName")
                .AsString(50)
                .NotNullable()
                .WithColumn("LongName")
                .AsString(100)
                .NotNullable();

            // Seeds the two options that WatchlistSubscriptions.NotifyOnOption may point to
            // through FK_WS_TO_NO; a subscription with any other value is rejected until more rows
            // are added here.
            this.Insert.IntoTableWithPrefix("NotifyOnOptions", this.TablePrefix)
                .InSchema(this.SchemaName)
                .Row(new
                {
                    NotifyOnOptionId = "1",
                    ShortName = "EveryChange",
                    LongName = "Every Change - notify watcher about changes on entire watched item."
                })
                .Row(new
                {
                    NotifyOnOptionId = "2",
                    ShortName = "ChangeOnSpecificField",
                    LongName = "Change On Specific Field - notify watcher about changes on specific field of watched item."
                });
        }

        /// <summary>
        /// Master table for subscriptions; WatchSubscrFlds and ChangeNotifications both reference
        /// its key.
        /// </summary>
        private void CreateWatchlistSubscriptionsTable()
        {
            // Counts up from 1 in steps of 1 with 10 values cached; nothing in this migration
            // binds the sequence to the WatchlistSubscriptionId column, so it only supplies
            // numbers to whoever asks for them.
            this.Create.SequenceWithPrefix("WatchSubscrSeq", this.TablePrefix).InSchema(this.SchemaName)
                .IncrementBy(1)
                .StartWith(1)
                .Cache(10);

            // IsActive defaults to true and each channel flag (dashboard, popup, email,
            // record-only) defaults to false, so a row inserted without them is active with no
            // channel switched on.
            this.Create.TableWithPrefix("WatchlistSubscriptions", this.TablePrefix)
                .InSchema(this.SchemaName)
                .WithColumn("WatchlistSubscriptionId")
                .AsInt64()
                .NotNullable()
                .PrimaryKey($"PK_{this.TablePrefix}_WSS_ID")
                .WithColumn("CreatedBy")
                .AsInt64()
                .NotNullable()
                .WithColumn("CreatedByUserName")
                .AsString(100)
                .NotNullable()
                .WithColumn("CreatedByFullName")
                .AsString(100)
                .NotNullable()
                .WithColumn("CreatedByEmail")
                .AsString(100)
                .NotNullable()
                .WithColumn("CreatedDate")
                .AsDateTime()
                .NotNullable()
                .WithColumn("NotifyOnOption")
                .AsInt64()
                .NotNullable()
                .WithColumn("WatchedItemIdentifier")
                .AsString(20)
                .NotNullable()
                .WithColumn("WatchedItemType")
                .AsString(100)
                .NotNullable()
                .WithColumn("IsActive")
                .AsBoolean()
                .NotNullable()
                .WithDefaultValue(true)
                .WithColumn("IsDashboardNotification")
                .AsBoolean()
                .NotNullable()
                .WithDefaultValue(false)
                .WithColumn("IsPopupNotification")
                .AsBoolean()
                .NotNullable()
                .WithDefaultValue(false)
                .WithColumn("IsEmailNotification")
                .AsBoolean()
                .NotNullable()
                .WithDefaultValue(false)
                .WithColumn("IsRecordOnlyNotification")
                .AsBoolean()
                .NotNullable()
                .WithDefaultValue(false);

            // Links NotifyOnOption to the seeded lookup ids; no delete rule is set here.
            this.Create.ForeignKeyWithPrefix("FK_WS_TO_NO", this.TablePrefix)
                .FromTableWithPrefix("WatchlistSubscriptions", this.TablePrefix).InSchema(this.SchemaName)
                .ForeignColumn("NotifyOnOption")
                .ToTableWithPrefix("NotifyOnOptions", this.TablePrefix).InSchema(this.SchemaName)
                .PrimaryColumn("NotifyOnOptionId");

            // Unique across CreatedBy, WatchedItemIdentifier and WatchedItemType: user 5 can hold
            // one row for item "A-1" of type "Task", and a second insert with the same three
            // values fails; IsActive is not part of the key, so an inactive row still blocks a new
            // one.
            this.Create.IndexWithPrefix("IX_UQ_WS_C_W_W", this.TablePrefix)
                .OnTableWithPrefix("WatchlistSubscriptions", this.TablePrefix).InSchema(this.SchemaName)
                .OnColumn("CreatedBy").Ascending()
                .OnColumn("WatchedItemIdentifier").Ascending()
                .OnColumn("WatchedItemType").Ascending()
                .WithOptions().Unique();
        }

        /// <summary>
        /// Holds the fields a subscription watches, several rows per subscription.
        /// </summary>
        private void CreateWatchSubscrFldsTable()
        {
            this.Create.SequenceWithPrefix("WatchSubscrFieldSeq", this.TablePrefix).InSchema(this.SchemaName)
                .IncrementBy(1)
                .StartWith(1)
                .Cache(10);

            // The key column is FieldDefinitionPrimaryKey; FieldDefinitionId is a separate,
            // non-unique column, so the same field id may appear under many subscriptions.
            this.Create.TableWithPrefix("WatchSubscrFlds", this.TablePrefix)
                .InSchema(this.SchemaName)
                .WithColumn("FieldDefinitionPrimaryKey")
                .AsInt64()
                .NotNullable()
                .PrimaryKey($"PK_{this.TablePrefix}_WSF_ID")
                .WithColumn("FieldDefinitionId")
                .AsInt64()
                .NotNullable()
                .WithColumn("FieldDefinitionName")
                .AsString(100)
                .NotNullable()
                .WithColumn("FieldDefinitionType")
                .AsString(100)
                .NotNullable()
                .WithColumn("WatchlistSubscriptionId")
                .AsInt64()
                .NotNullable();

            // With no delete rule set, a subscription that still has field rows cannot be deleted
            // until they are.
            this.Create.ForeignKeyWithPrefix("FK_WSF_ToWS", this.TablePrefix)
                .FromTableWithPrefix("WatchSubscrFlds", this.TablePrefix).InSchema(this.SchemaName)
                .ForeignColumn("WatchlistSubscriptionId")
                .ToTableWithPrefix("WatchlistSubscriptions", this.TablePrefix).InSchema(this.SchemaName)
                .PrimaryColumn("WatchlistSubscriptionId");
        }

        /// <summary>
        /// One row per change raised against a subscription; FieldChanges and EmailMessages hang
        /// off its NotificationId.
        /// </summary>
        private void CreateChangeNotificationsTable()
        {
            this.Create.SequenceWithPrefix("ChangeNotSeq", this.TablePrefix).InSchema(this.SchemaName)
                .IncrementBy(1)
                .StartWith(1)
                .Cache(10);

            // IsRead defaults to false, so new notifications start unread.
            this.Create.TableWithPrefix("ChangeNotifications", this.TablePrefix)
                .InSchema(this.SchemaName)
                .WithColumn("NotificationId")
                .AsInt64()
                .NotNullable()
                .PrimaryKey($"PK_{this.TablePrefix}_CN_ID")
                .WithColumn("AuthorId")
                .AsInt64()
                .NotNullable()
                .WithColumn("AuthorUsername")
                .AsString(100)
                .NotNullable()
                .WithColumn("AuthorFullName")
                .AsString(100)
                .NotNullable()
                .WithColumn("DateOfChange")
                .AsDateTime()
                .NotNullable()
                .WithColumn("IsRead")
                .AsBoolean()
                .NotNullable()
                .WithDefaultValue(false)
                .WithColumn("WatchlistSubscriptionId")
                .AsInt64()
                .NotNullable();

            // Ties each notification to an existing subscription; it is dropped in Down before its
            // table.
            this.Create.ForeignKeyWithPrefix("FK_CN_ToWS", this.TablePrefix)
                .FromTableWithPrefix("ChangeNotifications", this.TablePrefix).InSchema(this.SchemaName)
                .ForeignColumn("WatchlistSubscriptionId")
                .ToTableWithPrefix("WatchlistSubscriptions", this.TablePrefix).InSchema(this.SchemaName)
                .PrimaryColumn("WatchlistSubscriptionId");
        }

        /// <summary>
        /// Per-field detail of a notification; the sequence has the same settings as the others.
        /// </summary>
        private void CreateFieldChangesTable()
        {
            this.Create.SequenceWithPrefix("FieldChangesSeq", this.TablePrefix).InSchema(this.SchemaName)
                .IncrementBy(1)
                .StartWith(1)
                .Cache(10);

            // The key is named with "WSFC", not the "FC" used by FK_FC_ToCN; Down never deletes PK
            // names, so this mismatch does not affect it.
            this.Create.TableWithPrefix("FieldChanges", this.TablePrefix)
                .InSchema(this.SchemaName)
                .WithColumn("FieldChangeId")
                .AsInt64()
                .NotNullable()
                .PrimaryKey($"PK_{this.TablePrefix}_WSFC_ID")
                .WithColumn("FieldDefinitionId")
                .AsInt64()
                .NotNullable()
                .WithColumn("FieldDefinitionName")
                .AsString(100)
                .NotNullable()
                .WithColumn("FieldDefinitionType")
                .AsString(100)
                .NotNullable()
                .WithColumn("NotificationId")
                .AsInt64()
                .NotNullable()
                .WithColumn("UpdatedValue")
                .AsString(this.maxStringLen)
                .Nullable();

            this.Create.ForeignKeyWithPrefix("FK_FC_ToCN", this.TablePrefix)
                .FromTableWithPrefix("FieldChanges", this.TablePrefix).InSchema(this.SchemaName)
                .ForeignColumn("NotificationId")
                .ToTableWithPrefix("ChangeNotifications", this.TablePrefix).InSchema(this.SchemaName)
                .PrimaryColumn("NotificationId");
        }

        /// <summary>
        /// Email queue tied to a notification; each row carries its own attempt counters and send
        /// outcome.
        /// </summary>
        private void CreateEmailMessagesTable()
        {
            this.Create.SequenceWithPrefix("EmailMsgSeq", this.TablePrefix).InSchema(this.SchemaName)
                .IncrementBy(1)
                .StartWith(1)
                .Cache(10);

            // SentTime and ErrorMessage are nullable and stay empty until a send is recorded;
            // CurrentAttempt starts at 0 and MaximumAttempts at 3 when the insert omits them.
            this.Create.TableWithPrefix("EmailMessages", this.TablePrefix)
                .InSchema(this.SchemaName)
                .WithColumn("EmailMessageId")
                .AsInt64()
                .NotNullable()
                .PrimaryKey($"PK_{this.TablePrefix}_EM_ID")
                .WithColumn("EmailFrom")
                .AsString(250)
                .NotNullable()
                .WithColumn("EmailTo")
                .AsString(250)
                .NotNullable()
                .WithColumn("Subject")
                .AsString(250)
                .NotNullable()
                .WithColumn("Body")
                .AsString(this.maxStringLen)
                .NotNullable()
                .WithColumn("IsHtml")
                .AsBoolean()
                .NotNullable()
                .WithDefaultValue(true)
                .WithColumn("SentTime")
                .AsDateTime()
                .Nullable()
                .WithColumn("ErrorMessage")
                .AsString(this.maxStringLen)
                .Nullable()
                .WithColumn("CurrentAttempt")
                .AsInt32()
                .NotNullable()
                .WithDefaultValue(0)
                .WithColumn("MaximumAttempts")
                .AsInt64()
                .NotNullable()
                .WithDefaultValue(3)
                .WithColumn("NotificationId")
                .AsInt64()
                .NotNullable()
                .WithColumn("EmailOpenTrackingUrl")
                .AsString(2000)
                .Nullable()
                .WithColumn("EmailMessageHash")
                .AsString(100)
                .NotNullable();

            // Each email must reference an existing ChangeNotifications row.
            this.Create.ForeignKeyWithPrefix("FK_EM_ToCN", this.TablePrefix)
                .FromTableWithPrefix("EmailMessages", this.TablePrefix).InSchema(this.SchemaName)
                .ForeignColumn("NotificationId")
                .ToTableWithPrefix("ChangeNotifications", this.TablePrefix).InSchema(this.SchemaName)
                .PrimaryColumn("NotificationId");
        }

        /// <summary>
        /// A typed context is used as is; otherwise a string context is parsed as a DatabaseType
        /// name, and a null context falls back to "SqlServer".
        /// </summary>
        private NotificationsEngineMigrationApplicationContext GetCurrentApplicationContext()
        {
            NotificationsEngineMigrationApplicationContext currentContext = this.ApplicationContext as NotificationsEngineMigrationApplicationContext;
            if (currentContext == null)
            {
                string context = this.ApplicationContext as string;
                if (context == null)
                {
                    context = DatabaseType.SqlServer.ToString();
                }

                // Enum.TryParse is case-sensitive in this overload, so "Oracle" parses but
                // "oracle" fails and falls back to SqlServer.
                if (!Enum.TryParse(context, out DatabaseType parsedDatabaseType))
                {
                    parsedDatabaseType = DatabaseType.SqlServer;
                }

                // The fallback context has prefix "NE" and no UserId; for "Oracle" this yields an
                // empty schema name and table prefix "NE", and for SqlServer it yields schema
                // "NE_NOTIF_ENG" with no table prefix.
                currentContext = new NotificationsEngineMigrationApplicationContext
                                     {
                                         DatabaseType = parsedDatabaseType, 
                                         SchemaPrefix = "NE"
                                     };
            }

            return currentContext;
        }
    }
}
