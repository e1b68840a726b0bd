/*
 * Shared base for the find DAOs. It checks access to the entity type when a DAO is constructed,
 * and it carries the connection and differentiator providers that callers assign afterwards.
 */
using update.Configuration.Contracts;
using update.Configuration.Data;
using update.Configuration.Differentiator;
using update.Configuration.Entities;
using update.Configuration.Security;
using update.Lib.Contracts;

namespace update.Configuration.Dao
{
    internal abstract class SimpleDaoBase<T> : Contracts.IFindDao<T> where T : EntityBase, new()
    {
        protected SimpleDaoBase()
        {
            // The access check runs on each construction, before any property such as Connection
            // can be assigned.
            Permission.DemandAccess(typeof (T));
        }

        #region ISimpleDao Members

        public abstract System.Collections.Generic.IEnumerable<T> Find(IConfigAndVerticalId configAndVertical);

        /// <summary>
        /// Gets or sets the database connection
        /// </summary>
        public IDatabaseConnection Connection { get; set; }

        public IDifferentiatorProvider EnterpriseDifferentiator { get; set; }

        public IDifferentiatorProvider ConfigurationFromDatabaseDifferentiator { get; set; }

        #endregion
    }
}
