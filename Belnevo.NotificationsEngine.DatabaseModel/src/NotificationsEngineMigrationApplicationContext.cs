/*
 * Settings that migrations read to choose the schema, table prefix and maximum string column
 * length.
 */
namespace Belnevo.NotificationsEngine.DatabaseModel.Migrations
{
	public class NotificationsEngineMigrationApplicationContext
	{
		public DatabaseType DatabaseType { get; set; }
		public string SchemaPrefix { get; set; }
		public string UserId { get; set; }
		public int MaxStringLength { get; set; }
	}
}
