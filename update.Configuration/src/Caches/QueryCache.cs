/*
 * Caches a configuration's queries and decides at construction whether the finder loads them
 * lazily.
 */
using System.Collections.Generic;
using update.Configuration.Dao;
using update.Configuration.Entities;

namespace update.Configuration.Caches
{
    internal class QueryCache<T> : EntityCache<T> where T : Query, new()
    {
        #region Fields

        private readonly bool _lazyLoad;

        #endregion

        #region Construction

        public QueryCache()
        {
            // Lazy loading is on only with database storage and the LoadQueriesOnDemand setting;
            // with XML storage it is always off.
            _lazyLoad = !Settings.Current.ConfigurationFromXmlStorage && Settings.Current.LoadQueriesOnDemand;
        }

        #endregion

        protected override IEnumerable<TEntity> ReadAllEntities<TEntity>(Configuration config)
        {
            return EntityTools.Find<TEntity>(config, new FindOptions<TEntity> { LazyLoad = _lazyLoad });
        }
    }
}
