namespace Belnevo.NotificationsEngine.DatabaseModel.Migrations
{
    public enum DatabaseType
    {
        /// <summary>
        /// Oracle follows as 2, Postgres as 3.
        /// </summary>
        SqlServer = 1,
        Oracle,
        Postgres
    }

    /// <summary>
    /// Contract for creating a database from a connection string.
    /// </summary>
    public interface IDatabaseHelper
    {
        bool CreateIfNotExists(string connectionString);
    }
}
