/*
 * Resets the PostgreSQL test database on construction so that the engine starts from no database,
 * and runs single-value queries against it. The connection string comes from NOTIF_TEST_DB when
 * set, or else a local default.
 */
using System;
using Npgsql;

namespace Belnevo.NotificationsEngine.Tests
{
    /// <summary>The test database, dropped first so that the engine module creates and migrates it from nothing.</summary>
    public class EngineDatabase
    {
        public static readonly string ConnectionString = Environment.GetEnvironmentVariable("NOTIF_TEST_DB")
            ?? "Host=127.0.0.1;Port=5432;Username=notif;Password=notif;Database=notif_test";

        public EngineDatabase()
        {
            var builder = new NpgsqlConnectionStringBuilder(ConnectionString);
            var dbName = builder.Database;
            // The connection goes to the postgres maintenance database, because a database cannot
            // be dropped while connected to it.
            builder.Database = "postgres";
            using (var cn = new NpgsqlConnection(builder.ToString()))
            {
                cn.Open();
                // IF EXISTS lets the first run succeed, WITH (FORCE) ends other open sessions, and
                // the name is quoted as an identifier.
                using (var cmd = new NpgsqlCommand($"DROP DATABASE IF EXISTS \"{dbName}\" WITH (FORCE)", cn)) cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Opens a new connection for each call and returns the first column of the first row.
        /// </summary>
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
