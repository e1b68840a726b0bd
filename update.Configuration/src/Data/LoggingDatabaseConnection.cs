/*
 * Decorates another IDatabaseConnection and forwards every call to it. Each query, stored
 * procedure, statement and identity insert is written with its parameters to the Database log
 * facility at Debug level before it is forwarded. Transaction, timeout, open-state and close calls
 * pass through without logging. Disposing this object disposes the wrapped connection and then
 * raises Disposing.
 */
using System;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using update.Configuration.Contracts;
using update.Configuration.Data;
using update.Lib.Logging;

namespace update.Configuration.Data
{
	internal class LoggingDatabaseConnection : IDatabaseConnection
	{
		/// <summary>
		/// Every member uses this without a null check, so the constructor must be given a
		/// connection.
		/// </summary>
		private readonly IDatabaseConnection _base;
		private bool _isDisposed;

		public LoggingDatabaseConnection(IDatabaseConnection @base)
		{
			_base = @base;
		}

		#region Implementation of IDatabaseConnection

		public event EventHandler Disposing;

		public int CommandTimeout
		{
			get { return _base.CommandTimeout; }
			set { _base.CommandTimeout = value; }
		}

		public IDatabaseTransaction BeginTransaction()
		{
			return _base.BeginTransaction();
		}

		public void Close()
		{
			_base.Close();
		}

		public bool IsOpen
		{
			get { return _base.IsOpen; }
		}

		public DataTable ExecuteQuery(string statement, params DbParameter[] parameters)
		{
			// The level is checked first so the parameter string is built only when debug logging
			// is on. The call is forwarded whether or not it is logged.
			if (Log.Current.IsLogged(LogFacilities.Database, LogLevel.Debug))
			{
				string s = string.Format(CultureInfo.InvariantCulture, "ExecuteQuery({0},{1})", statement, Database.GetParameterString(parameters));
				Log.Current.Debug(LogFacilities.Database, s);
			}
			return _base.ExecuteQuery(statement, parameters);
		}

		public DataTable ExecuteStoredProcedure(string procedureName, params DbParameter[] parameters)
		{
			if (Log.Current.IsLogged(LogFacilities.Database, LogLevel.Debug))
			{
				string s = string.Format(CultureInfo.InvariantCulture, "ExecuteStoredProcedure({0},{1})", procedureName, Database.GetParameterString(parameters));
				Log.Current.Debug(LogFacilities.Database, s);
			}
			return _base.ExecuteStoredProcedure(procedureName, parameters);
		}

		public object ExecuteQueryScalar(string statement, params DbParameter[] parameters)
		{
			if (Log.Current.IsLogged(LogFacilities.Database, LogLevel.Debug))
			{
				string s = string.Format(CultureInfo.InvariantCulture, "ExecuteQueryScalar({0},{1})", statement, Database.GetParameterString(parameters));
				Log.Current.Debug(LogFacilities.Database, s);
			}
			return _base.ExecuteQueryScalar(statement, parameters);
		}

		public int ExecuteStatement(string statement, params DbParameter[] parameters)
		{
			if (Log.Current.IsLogged(LogFacilities.Database, LogLevel.Debug))
			{
				// Unlike the other methods, this one puts single quotes around the statement and
				// the parameter string in the log text.
				string s = string.Format(CultureInfo.InvariantCulture, "ExecuteStatement('{0}','{1}')", statement, Database.GetParameterString(parameters));
				Log.Current.Debug(LogFacilities.Database, s);
			}
			return _base.ExecuteStatement(statement, parameters);
		}

		public int ExecuteIdentityInsert(string tableName, string identityColumn, string otherColumns, string valuePrefix, string valuePostfix, params DbParameter[] parameters)
		{
			if (Log.Current.IsLogged(LogFacilities.Database, LogLevel.Debug))
			{
				string s = string.Format(CultureInfo.InvariantCulture, "ExecuteIdentityInsert({0},{1},{2},{3},{4},{5})", tableName, identityColumn, otherColumns, valuePrefix, valuePostfix, Database.GetParameterString(parameters));
				Log.Current.Debug(LogFacilities.Database, s);
			}
			return _base.ExecuteIdentityInsert(tableName, identityColumn, otherColumns, valuePrefix, valuePostfix, parameters);
		}

		#endregion

		#region Implementation of IDisposable

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		#endregion

		protected virtual void Dispose(bool isDisposing)
		{
			if (isDisposing || !_isDisposed)
			{
				_base.Dispose();
				if (Disposing != null)
				{
					// Raised only after the wrapped connection has been disposed.
					Disposing(this, EventArgs.Empty);
				}
				_isDisposed = true;
			}
		}
	}
}
