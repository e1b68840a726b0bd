namespace Belnevo.NotificationsEngine.ApplicationModel
{
    /// <summary>
    /// Represents notifications engine database connection arguments.
    /// </summary>
    public class NotificationsEngineDatabaseConnectionArgs
    {
        /// <summary>
        /// Represents connection string.
        /// </summary>
        public string ConnectionString { get; set; }

        /// <summary>
        /// Represents connection string name.
        /// </summary>
        public string ConnectionStringName { get; set; }

        /// <summary>
        /// Represents schema prefix.
        /// </summary>
        public string SchemaPrefix { get; set; }

        /// <summary>
        /// Represents database type.
        /// </summary>
        public string DatabaseType { get; set; }

        /// <summary>
        /// Represents nhibernate session pool limit.
        /// </summary>
        public long NHibernateSessionPoolLimit { get; set; }

        /// <summary>
        /// Represents nhibernate session timeout.
        /// </summary>
        public long NHibernateSessionTimeout { get; set; }
    }
}
