/*
 * Extension methods let code holding an IDatabaseConnectionProvider run SQL without going through
 * its Connection property: each method passes its arguments unchanged to the provider's current
 * Connection and returns that call's result.
 */
using update.Configuration.Data;

namespace update.Configuration.Designer.Data
{
	public static class DatabaseConnectionProviderExtensions
	{
		public static void ExecuteStatement(this IDatabaseConnectionProvider provider, string sqlStatement, params object[] parameters)
		{
			provider.Connection.ExecuteStatement(sqlStatement, parameters);
		}

		public static int ExecuteIdentityInsert(this IDatabaseConnectionProvider provider, string tableName, string identityColumn, string otherColumns, string prefix, string postfix, params object[] parameters)
		{
			return provider.Connection.ExecuteIdentityInsert(tableName, identityColumn, otherColumns, prefix, postfix, parameters);
		}

		/// <summary>
		/// Unlike its siblings, this takes parameters as a plain array rather than params, so
		/// callers must build the array themselves.
		/// </summary>
		public static bool ExistsRecord(this IDatabaseConnectionProvider provider, string sqlStatement, object[] parameters)
		{
			return provider.Connection.ExistsRecord(sqlStatement, parameters);
		}

		/// <summary>
		/// Named ExecuteQuery here but forwards to the connection's ExecuteQueryStatement.
		/// </summary>
		public static RecordSet ExecuteQuery(this IDatabaseConnectionProvider provider, string sqlStatement, params object[] parameters)
		{
			return provider.Connection.ExecuteQueryStatement(sqlStatement, parameters);
		}

		public static IDatabaseTransaction BeginTransaction(this IDatabaseConnectionProvider provider)
		{
			return provider.Connection.BeginTransaction();
		}
	}
}
