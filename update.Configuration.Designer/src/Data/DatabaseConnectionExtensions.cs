using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using update.Configuration.Data;

namespace update.Configuration.Designer.Data {
    /// <summary>
    /// Extension methods of the <see cref="IDatabaseConnection"/> class
    /// </summary>
    public static class DatabaseConnectionExtensions {

        /// <summary>
        /// Executes an SQL statement on the specified database connection
        /// </summary>
        /// <param name="connection">Database connection</param>
        /// <param name="sqlStatement">SQL statement</param>
        /// <param name="parameters">SQL parameters</param>
        public static void ExecuteStatement(this IDatabaseConnection connection, string sqlStatement, params object[] parameters) {
            // Each entry of parameters becomes one positional DbParameter, so the count and order
            // must match the "?" placeholders in the statement.
            DbParameter[] p = DatabaseTools.ToDbParameters(parameters);
            connection.ExecuteStatement(sqlStatement, p);
        }

        /// <summary>
        /// Executes an identity insert statement and returns the ID of the inserted row
        /// </summary>
        /// <param name="connection">Database connection</param>
        /// <param name="tableName">Table name</param>
        /// <param name="identityColumn">Identity column</param>
        /// <param name="otherColumns">Other columns</param>
        /// <param name="prefix">Prefix</param>
        /// <param name="postfix">Postfix</param>
        /// <param name="parameters">SQL parameters</param>
        public static int ExecuteIdentityInsert(this IDatabaseConnection connection, string tableName, string identityColumn, string otherColumns, string prefix, string postfix, object[] parameters) {
            DbParameter[] p = DatabaseTools.ToDbParameters(parameters);
            return connection.ExecuteIdentityInsert(tableName, identityColumn, otherColumns, prefix, postfix, p);
        }

        /// <summary>
        /// Executes a query statement on the specified database connection and returns if the resulting
        /// record set contains any records or not
        /// </summary>
        /// <param name="connection">Database connection</param>
        /// <param name="sqlStatement">SQL statement</param>
        /// <param name="parameters">SQL parameters</param>
        public static bool ExistsRecord(this IDatabaseConnection connection, string sqlStatement, params object[] parameters) {
            // The record set is disposed before returning, so only the presence of a first row is
            // read and no rows are kept.
            using(RecordSet record = ExecuteQueryStatement(connection, sqlStatement, parameters)) {
                return !record.EOF;
            }
        }

        /// <summary>
        /// Executes a query statement on the specified database connection.
        /// </summary>
        /// <param name="connection">Database connection</param>
        /// <param name="sqlStatement">SQL statement</param>
        /// <param name="parameters">SQL parameters</param>
        public static RecordSet ExecuteQueryStatement(this IDatabaseConnection connection, string sqlStatement, params object[] parameters) {
            DbParameter[] p = DatabaseTools.ToDbParameters(parameters);
            var pump = connection.ExecuteQuery(sqlStatement, p);
            return new RecordSet(pump);
        }
    }
    /// <summary>
    /// Converts loosely typed call arguments into DbParameter values for the connection.
    /// </summary>
    internal static class DatabaseTools {
        /// <summary>
        /// A null list yields null rather than an empty array, so statements without parameters
        /// pass null through to the connection.
        /// </summary>
        public static DbParameter[] ToDbParameters(IList<object> parameters) {
            if (parameters == null) return null;
            DbParameter[] result = new DbParameter[parameters.Count];
            for (int index = 0; index < parameters.Count; index++) {
                object value = parameters[index];
                DbParameter dbp = null;
                if (value != null) {
                    // A two-element object array is read as a type tag followed by a value, for
                    // example new object[] { "int", 5 } gives an Int32 parameter holding 5.
                    object[] pair = value as object[];
                    if (pair != null) {
                        // pair[0] must be a string; any other type makes this cast throw
                        // InvalidCastException.
                        string type = (string)pair[0];
                        value = pair[1];
                        if (type == "string") {
                            dbp = new DbParameter { Type = typeof(string), Value = value };
                        }
                        else if (type == "date") {
                            dbp = new DbParameter { Type = typeof(DateTime), Value = value };
                        }
                        else if (type == "int") {
                            // A tag other than "string", "date" or "int" leaves dbp null, so that
                            // slot of the result holds null instead of a parameter.
                            dbp = new DbParameter { Type = typeof(Int32), Value = value };
                        }
                    }
                    else {
                        // Plain values carry no explicit Type, leaving the parameter type to the
                        // connection.
                        dbp = new DbParameter { Value = value };
                    }
                }
                else {
                    // A null argument still yields a parameter object, so the placeholder count
                    // stays aligned.
                    dbp = new DbParameter { Value = null };
                }
                result[index] = dbp;
            }
            return result;
        }
    }
}
