namespace update.Configuration.Data {
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Data.Common;
	using System.Globalization;
	using System.Text;
	using System.Text.RegularExpressions;
	using Npgsql;
	using NpgsqlTypes;
	using update.Configuration.Exceptions;

	/// <summary>
	/// Connection to a configuration database on PostgreSQL (setting PostgreSql). The statements are
	/// the ones written for SQL Server; <see cref="PgSql.Translate"/> turns them into PostgreSQL.
	/// </summary>
	internal class PgDatabaseConnection : DatabaseConnectionBase {
		private NpgsqlConnection _connection;
		private DatabaseTransaction<NpgsqlTransaction> _transaction;

		public override bool IsOpen {
			get { return _connection != null; }
		}

		/// <summary>Opened on first use, like the OLE DB connection.</summary>
		private NpgsqlConnection Connection {
			get {
				if (IsDisposed) {
					throw new ObjectDisposedException(GetType().Name);
				}
				if (_connection == null) {
					var connection = new NpgsqlConnection(Settings.Current.PostgreSqlConnectionString);
					CommandTimeout = Settings.Current.DefaultCommandTimeout;
					try {
						connection.Open();
					}
					catch (Exception ex) {
						connection.Dispose();
						throw new ConfigurationDatabaseException("Failed to establish a connection to the designer database. Check your connection string!", ex);
					}
					_connection = connection;
					OnConnectionOpened();
				}
				return _connection;
			}
		}

		public override IDatabaseTransaction BeginTransaction() {
			if (_transaction == null || _transaction.State != TransactionState.Active) {
				_transaction = new DatabaseTransaction<NpgsqlTransaction>(Connection.BeginTransaction());
				_transaction.Ends += OnTransactionEnds;
				return _transaction;
			}
			var subTransaction = new DatabaseTransaction<NpgsqlTransaction>(_transaction);
			subTransaction.Ends += OnTransactionEnds;
			return subTransaction;
		}

		private void OnTransactionEnds(object sender, EventArgs e) {
			_transaction = null;
		}

		public override DataTable ExecuteQuery(string statement, params DbParameter[] parameters) {
			return Fill(statement, CommandType.Text, parameters);
		}

		/// <summary>A stored procedure is a PostgreSQL function returning its result set.</summary>
		public override DataTable ExecuteStoredProcedure(string procedureName, params DbParameter[] parameters) {
			var arguments = new StringBuilder();
			for (int i = 0; parameters != null && i < parameters.Length; i++) {
				arguments.Append(i == 0 ? "?" : ",?");
			}
			return Fill("SELECT * FROM " + procedureName + "(" + arguments + ")", CommandType.StoredProcedure, parameters);
		}

		private DataTable Fill(string statement, CommandType commandType, DbParameter[] parameters) {
			try {
				NpgsqlCommand cmd = CreateCommand(statement, parameters, commandType);
				using (var adapter = new NpgsqlDataAdapter(cmd)) {
					var table = new DataTable();
					adapter.Fill(table);
					OnCommandExecuted(cmd, table);
					return table;
				}
			}
			catch (DbException ex) {
				throw new ConfigurationDatabaseException(string.Format(CultureInfo.InvariantCulture, "ExecuteQuery('{0}',{1}) failed",
					statement, Database.GetParameterString(parameters)), ex);
			}
		}

		public override object ExecuteQueryScalar(string statement, params DbParameter[] parameters) {
			try {
				NpgsqlCommand cmd = CreateCommand(statement, parameters);
				var result = cmd.ExecuteScalar();
				OnCommandExecuted(cmd, result);
				return result;
			}
			catch (DbException ex) {
				throw new ConfigurationDatabaseException(string.Format(CultureInfo.InvariantCulture, "DoParameteredQuery('{0}',{1}) failed",
					statement, Database.GetParameterString(parameters)), ex);
			}
		}

		/// <summary>The identity (a serial column) comes back through RETURNING; -1 when nothing was inserted.</summary>
		public override int ExecuteIdentityInsert(string tableName, string identityColumn, string otherColumns, string valuePrefix, string valuePostfix, params DbParameter[] parameters) {
			string sql = string.Format(CultureInfo.InvariantCulture, "INSERT INTO {0} ({1}) {2} {3} RETURNING {4}",
				tableName, otherColumns, valuePrefix, valuePostfix, identityColumn);
			try {
				NpgsqlCommand cmd = CreateCommand(sql, parameters);
				var identity = cmd.ExecuteScalar();
				if (identity == null && valuePostfix.IndexOf("SELECT", StringComparison.Ordinal) <= 0) {
					throw new ConfigurationDatabaseException(string.Format(CultureInfo.InvariantCulture, "No records where inserted by '{0}'.", sql));
				}
				var identityValue = identity == null ? -1 : Convert.ToInt32(identity, CultureInfo.InvariantCulture);
				OnCommandExecuted(cmd, identityValue);
				return identityValue;
			}
			catch (DbException ex) {
				throw new ConfigurationDatabaseException(string.Format(CultureInfo.InvariantCulture,
					"ExecuteIdentityInsert(sql='{0}',parameters={1}) failed", sql, Database.GetParameterString(parameters)), ex);
			}
		}

		public override int ExecuteStatement(string statement, params DbParameter[] parameters) {
			try {
				NpgsqlCommand cmd = CreateCommand(statement, parameters);
				var count = cmd.ExecuteNonQuery();
				OnCommandExecuted(cmd, count);
				return count;
			}
			catch (DbException ex) {
				throw new ConfigurationDatabaseException(string.Format(CultureInfo.InvariantCulture,
					"ExecuteStatement(sql='{0}',parameters={1}) failed", statement, Database.GetParameterString(parameters)), ex);
			}
		}

		public override void Close() {
			if (_connection != null) {
				if (_transaction != null) {
					try {
						_transaction.Dispose();
					}
					finally {
						_transaction = null;
					}
				}
				_connection.Close();
				_connection = null;
			}
			OnConnectionClosed();
		}

		private NpgsqlCommand CreateCommand(string statement, IEnumerable<DbParameter> parameters, CommandType commandType = CommandType.Text) {
			var cmd = new NpgsqlCommand(PgSql.Translate(statement), Connection);
			if (CommandTimeout > 0) {
				cmd.CommandTimeout = CommandTimeout;
			}
			else if (commandType == CommandType.StoredProcedure) {
				cmd.CommandTimeout = 60;
			}
			if (_transaction != null) {
				if (_transaction.State == TransactionState.Rolledback) {
					throw new InvalidOperationException("Cannot use a transaction that is already rolled back in a command.");
				}
				cmd.Transaction = _transaction.UnderlyingTransaction;
			}
			if (parameters != null) {
				var i = 0;
				foreach (var parameter in parameters) {
					// Bound by position: the n-th '?' became @pn.
					cmd.Parameters.Add(CreateParameter("p" + i++, parameter.Value));
				}
			}
			return cmd;
		}

		/// <summary>
		/// Values go as untyped text, so the server reads each as the type of the column or argument
		/// it meets, as SQL Server converts them (a number compared with a text column, a flag set
		/// from a bool). Values of other types keep their own type.
		/// </summary>
		private static NpgsqlParameter CreateParameter(string name, object value) {
			string text;
			switch (value) {
				case string s:
					text = s;
					break;
				case bool b:
					text = b ? "1" : "0";
					break;
				case DateTime d:
					text = d.ToString("yyyy-MM-dd HH:mm:ss.FFFFFFF", CultureInfo.InvariantCulture);
					break;
				case Enum e:
					text = Convert.ToInt64(e, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
					break;
				case char _:
				case sbyte _: case byte _: case short _: case ushort _: case int _: case uint _: case long _: case ulong _:
				case float _: case double _: case decimal _:
					text = ((IConvertible)value).ToString(CultureInfo.InvariantCulture);
					break;
				default:
					return new NpgsqlParameter(name, value ?? DBNull.Value);
			}
			return new NpgsqlParameter(name, NpgsqlDbType.Unknown) { Value = text };
		}

		~PgDatabaseConnection() {
			Dispose(false);
		}
	}

	/// <summary>
	/// Rewrites the SQL Server dialect the statements are written in for PostgreSQL: positional '?'
	/// parameters, TOP n, getdate(), ISNULL, CONVERT(datetime, x, 20), CONVERT(varchar(n), x), a number in UPPER, RTRIM or LIKE, '+'
	/// joining a string literal, [quoted] names, DELETE without FROM, EXECUTE procedure @name=value and count, an int.
	/// Text inside string literals is left alone.
	/// </summary>
	internal static class PgSql {
		private static readonly Regex _top = new Regex(@"^(\s*SELECT\s+(?:DISTINCT\s+)?)TOP\s+(\d+)\s+", RegexOptions.IgnoreCase);
		private static readonly Regex _convertDateTime = new Regex(@"CONVERT\s*\(\s*datetime\s*,\s*(@p\d+)\s*,\s*20\s*\)", RegexOptions.IgnoreCase);
		private static readonly Regex _deleteWithoutFrom = new Regex(@"^(\s*DELETE)\s+(?!FROM\b)", RegexOptions.IgnoreCase);
		private static readonly Regex _functions = new Regex(@"\bgetdate\s*\(\s*\)|\bISNULL\s*\(", RegexOptions.IgnoreCase);
		private static readonly Regex _bracketName = new Regex(@"\[(\w+)\]");
		private static readonly Regex _convertVarchar = new Regex(@"CONVERT\s*\(\s*(n?varchar\s*(?:\(\s*\d+\s*\))?)\s*,\s*([\w.@]+)\s*\)", RegexOptions.IgnoreCase);
		private static readonly Regex _textFunction = new Regex(@"\b(UPPER|LOWER|RTRIM|LTRIM)\s*\(\s*([\w.@]+)\s*\)", RegexOptions.IgnoreCase);
		private static readonly Regex _like = new Regex(@"(?<![\w.@])(?!(?:NOT|AND|OR|WHERE)\s)([\w.]+)(\s+(?:NOT\s+)?LIKE\b)", RegexOptions.IgnoreCase);
		private static readonly Regex _execute = new Regex(@"^\s*EXEC(?:UTE)?\s+(\w+)\s*(.*?)\s*;?\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
		private static readonly Regex _namedArgument = new Regex(@"@(\w+)\s*=\s*");
		// SQL Server also reads a number run into the next word ("100000ORDER"), a string literal as a column alias,
		// and [...] character sets in a LIKE pattern, which PostgreSQL's SIMILAR TO reads alike.
		private static readonly Regex _numberBeforeWord = new Regex(@"(?<![\w.@])(\d+)(?=[A-Za-z_])");
		private static readonly Regex _literalAlias = new Regex(@"\bAS\s+'(\w+)'", RegexOptions.IgnoreCase);
		private static readonly Regex _likeCharacterSet = new Regex(@"\bLIKE(\s+'[^']*\[[^']*')", RegexOptions.IgnoreCase);
		private static readonly Regex _count = new Regex(@"\bcount\s*\(([^()]*)\)", RegexOptions.IgnoreCase);

		public static string Translate(string sql) {
			Match execute = _execute.Match(sql);
			if (execute.Success) {
				// A procedure is a function; named arguments keep their names.
				sql = "SELECT " + execute.Groups[1].Value + "(" + _namedArgument.Replace(execute.Groups[2].Value, "$1 => ") + ")";
			}
			var result = new StringBuilder(sql.Length + 16);
			var code = new StringBuilder();
			int parameter = 0;
			bool inLiteral = false, afterLiteral = false;
			foreach (char c in sql) {
				if (c == '\'') {
					// A doubled quote inside a literal leaves and re-enters it, so it stays a literal.
					if (!inLiteral) {
						result.Append(TranslateCode(code.ToString(), ref parameter, afterLiteral, true));
						code.Clear();
					}
					inLiteral = !inLiteral;
					afterLiteral = true;
					result.Append(c);
				}
				else if (inLiteral) {
					result.Append(c);
				}
				else {
					code.Append(c);
				}
			}
			result.Append(TranslateCode(code.ToString(), ref parameter, afterLiteral, false));
			string translated = _deleteWithoutFrom.Replace(result.ToString(), "$1 FROM ");
			translated = _likeCharacterSet.Replace(_literalAlias.Replace(translated, "AS \"$1\""), "SIMILAR TO$1");
			Match top = _top.Match(translated);
			if (top.Success) {
				translated = top.Groups[1].Value + translated.Substring(top.Length) + " LIMIT " + top.Groups[2].Value;
			}
			return translated;
		}

		/// <summary>
		/// SQL Server joins strings with '+', PostgreSQL with '||': a '+' that starts the code after a
		/// string literal or ends the code before one becomes '||'.
		/// </summary>
		private static string TranslateCode(string code, ref int parameter, bool afterLiteral, bool beforeLiteral) {
			string trimmed = code.Trim();
			if (afterLiteral && trimmed.StartsWith("+", StringComparison.Ordinal)) {
				code = code.Substring(0, code.IndexOf('+')) + "||" + code.Substring(code.IndexOf('+') + 1);
				trimmed = code.Trim();
			}
			if (beforeLiteral && trimmed.Length > 0 && trimmed.EndsWith("+", StringComparison.Ordinal) && !trimmed.EndsWith("||", StringComparison.Ordinal)) {
				int plus = code.LastIndexOf('+');
				code = code.Substring(0, plus) + "||" + code.Substring(plus + 1);
			}
			var builder = new StringBuilder(code.Length + 16);
			foreach (char c in code) {
				if (c == '?') {
					builder.Append("@p").Append(parameter++);
				}
				else {
					builder.Append(c);
				}
			}
			string result = _convertDateTime.Replace(builder.ToString(), "CAST($1 AS timestamp)");
			result = _numberBeforeWord.Replace(result, "$1 ");
			result = _convertVarchar.Replace(result, "CAST($2 AS $1)");
			// SQL Server's text functions and LIKE take a number as its text, PostgreSQL's only text.
			result = _textFunction.Replace(result, "$1(CAST($2 AS varchar))");
			result = _like.Replace(result, "CAST($1 AS varchar)$2");
			result = _functions.Replace(result, m => m.Value.StartsWith("g", StringComparison.OrdinalIgnoreCase) ? "now()" : "COALESCE(");
			// SQL Server's count is an int, PostgreSQL's a bigint.
			result = _count.Replace(result, "CAST(count($1) AS int)");
			return _bracketName.Replace(result, "\"$1\"");
		}
	}
}
