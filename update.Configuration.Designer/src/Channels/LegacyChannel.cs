namespace update.Configuration.Designer.Channels
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;

    using update.Configuration.Data;
    using update.Configuration.Designer.Data;
    using update.Web.Base.Channels;
    using update.Web.Base.Contracts;
    using update.Web.Base.Contracts.Channels;

    /// <summary>
    ///   <para>Base channel that provides a database connection per invocation.</para>
    /// </summary>
    public abstract class LegacyChannel : Channel, IChannelPostInvoke, IDatabaseConnectionProvider
    {
        /// <summary>
        /// A connection is opened lazily on first access and lives for one channel invocation only.
        /// </summary>
        private IDatabaseConnection _connection = null;

        /// <summary>
        /// Called after the invoke method was called.
        /// </summary>
        /// <param name="method"> The method that was invoked.</param>
        /// <param name="parameters"> The parameters object of the invoked method.</param>
        public void PostInvoke(MethodInfo method, IDictionary<string, object> parameters)
        {
            // PostInvoke releases the connection after each call, so the next access to Connection
            // opens a new one.
            CloseDbConnection();
        }

        /// <summary>
        ///   <para>Gets a database connection.</para>
        /// </summary>
        public IDatabaseConnection Connection
        {
            get
            {
                // Opening happens only when no connection exists, so the guard in OpenDbConnection
                // does not fire through this getter.
                if (_connection == null)
                {
                    OpenDbConnection();
                }

                return this._connection;
            }
        }

        /// <summary>
        ///   <para>Opens a database connection.</para>
        /// </summary>
        private void OpenDbConnection()
        {
            // This guard stops a second open from silently replacing and leaking the existing
            // connection.
            if (this._connection != null)
            {
                throw new InvalidOperationException("A connection has already been opened.");
            }

            this._connection = Database.OpenConnection();
        }

        /// <summary>
        ///   <para>Closes the current database connection.</para>
        /// </summary>
        private void CloseDbConnection()
        {
            if (this._connection != null)
            {
                this._connection.Close();
                // Setting the field back to null lets Connection open a new connection later, and
                // repeated closes do nothing.
                this._connection = null;
            }
        }
    }
}
