/*
 * Makes sure the SQL Server database named in a connection string exists, creating it when absent.
 * The string is first parsed as a SqlClient connection string, and if that throws, it is parsed as
 * ODBC instead. Either way, a connection factory, a parameter and a lookup query aimed at master
 * are built and passed to ConnectAndCheckDatabaseExistence. True means the database was already
 * there or AttachDBFilename was set; false means it was just created.
 */
using System;
using System.Data.Common;
using System.Data.Odbc;
using System.Data.SqlClient;

namespace Belnevo.NotificationsEngine.DatabaseModel.Migrations
{
	public class SqlServerDatabaseHelper : IDatabaseHelper
	{
		public bool CreateIfNotExists(string connectionString)
		{
			Func<DbConnection> connectionFactory;
			DbParameter paramDataBaseName;
			string sqlStatement;
			string dbName;

			try
			{
				var scs = new SqlConnectionStringBuilder(connectionString);

				// The AttachDBFilename option will create the db if it doesn't exist
				if (!string.IsNullOrEmpty(scs.AttachDBFilename))
				{
					return true;
				}

				dbName = scs.InitialCatalog;

				// Connects to master because the target database may not exist yet.
				scs.InitialCatalog = "master";

				sqlStatement = "select * from master.dbo.sysdatabases where name=@databaseName";

				connectionFactory = delegate { return new SqlConnection(scs.ToString()); };

				paramDataBaseName = new SqlParameter("@databaseName", System.Data.SqlDbType.NChar)
				{
					Value = dbName
				};
			}
			catch
			{
				var genericcs = new OdbcConnectionStringBuilder(connectionString);

				object dbv;
				if (!genericcs.TryGetValue("Database", out dbv) && !genericcs.TryGetValue("Initial Catalog", out dbv))
					throw new InvalidOperationException("Database or Initial Catalog keyword of ODBC connection string is mandatory");
				dbName = dbv.ToString();

				genericcs["Database"] = "master";

				// ODBC binds parameters by position through ?, so the parameter's name has no
				// effect here.
				sqlStatement = "select * from master.dbo.sysdatabases where name=?";

				connectionFactory = delegate { return new OdbcConnection(genericcs.ToString()); };

				paramDataBaseName = new OdbcParameter("@databaseName", System.Data.Odbc.OdbcType.VarChar, 100)
				{
					Value = dbName
				};
			}

			return this.ConnectAndCheckDatabaseExistence(connectionFactory, paramDataBaseName, sqlStatement, dbName);
		}

		private bool ConnectAndCheckDatabaseExistence(Func<DbConnection> connectionFactory, DbParameter paramDatabaseName, string countSqlStatement, string databaseName)
		{
			using (var connection = connectionFactory())
			{
				connection.Open();

				using (var command = connection.CreateCommand())
				{
					command.Parameters.Add(paramDatabaseName);
					command.CommandText = countSqlStatement;

					using (var dataReader = command.ExecuteReader())
					{
						// Ok, it's there
						if (dataReader.HasRows)
						{
							return true;
						}
					}

					// Doubles closing brackets so the name stays one bracket-quoted identifier;
					// for example, a]b gives [a]]b].
					command.CommandText = string.Format("CREATE DATABASE [{0}]", databaseName.Replace("]", "]]"));
					command.ExecuteNonQuery();
				}
			}

			return false;
		}
	}
}
