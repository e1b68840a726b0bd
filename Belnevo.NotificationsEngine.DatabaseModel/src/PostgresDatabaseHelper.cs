/*
 * Makes sure the PostgreSQL database named in a connection string exists by looking its name up in
 * pg_database and creating it when absent. It returns true if the database was already there and
 * false if it was just created.
 */
using Npgsql;

namespace Belnevo.NotificationsEngine.DatabaseModel.Migrations
{
	public class PostgresDatabaseHelper : IDatabaseHelper
	{
		public bool CreateIfNotExists(string connectionString)
		{
			var builder = new NpgsqlConnectionStringBuilder(connectionString);
			var dbName = builder.Database;

			// Existence is checked from the maintenance database, because the target may not exist yet.
			builder.Database = "postgres";

			using (var connection = new NpgsqlConnection(builder.ToString()))
			{
				connection.Open();

				using (var command = connection.CreateCommand())
				{
					command.CommandText = "SELECT 1 FROM pg_database WHERE datname=@databaseName";
					command.Parameters.AddWithValue("databaseName", dbName);

					if (command.ExecuteScalar() != null)
					{
						return true;
					}

					command.Parameters.Clear();
					// Identifiers can't be bound as parameters, so the name is double-quoted, with
					// any double quote inside it doubled.
					command.CommandText = string.Format("CREATE DATABASE \"{0}\"", dbName.Replace("\"", "\"\""));
					command.ExecuteNonQuery();
				}
			}

			return false;
		}
	}
}
