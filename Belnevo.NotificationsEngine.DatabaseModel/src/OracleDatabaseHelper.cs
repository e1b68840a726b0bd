/*
 * Reports whether the connection's Oracle user exists and already owns objects. It returns true
 * only when ALL_USERS lists the user and user_objects is non-empty, and false otherwise.
 */
using Oracle.ManagedDataAccess.Client;

namespace Belnevo.NotificationsEngine.DatabaseModel.Migrations
{
	public class OracleDatabaseHelper : IDatabaseHelper
	{
		public bool CreateIfNotExists(string connectionString)
		{
			var userName = new OracleConnectionStringBuilder(connectionString).UserID;

			using (var cn = new OracleConnection(connectionString))
			{
				cn.Open();

				using (var command = cn.CreateCommand())
				{
					command.BindByName = true;
					// Upper-cased because Oracle stores unquoted user names in upper case in
					// ALL_USERS.
					command.Parameters.Add(":username", OracleDbType.NChar).Value = userName.ToUpper();
					command.CommandText = "SELECT * FROM ALL_USERS WHERE USERNAME=:username";

					using (var reader = command.ExecuteReader())
					{
						if (reader.HasRows)
						{
							command.CommandText = "select count(*) from user_objects";
							// ODP.NET returns the Oracle NUMBER count as a decimal, hence the
							// cast.
							if ((decimal) command.ExecuteScalar() <= 0)
							{
								return false;
							}
							return true;
						}
					}
				}
			}

			return false;
		}
	}
}
