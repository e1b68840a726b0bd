/*
 * Base for DAOs whose results do not depend on configuration or vertical. The constructor demands
 * access to T on every construction. The IFindDao overload ignores its argument and returns the
 * parameterless Find, so every caller gets the same result.
 */
using System.Collections.Generic;
using update.Configuration.Contracts;
using update.Configuration.Dao.Contracts;
using update.Configuration.Data;
using update.Configuration.Differentiator;
using update.Configuration.Entities;
using update.Configuration.Security;

namespace update.Configuration.Dao
{
    internal abstract class GlobalDaoBase<T> : IFindDao<T> where T : EntityBase
    {
        public abstract IEnumerable<T> Find();

        protected GlobalDaoBase()
        {
            update.Configuration.Security.Permission.DemandAccess(typeof(T));
        }

        public IDatabaseConnection Connection { get; set; }
        public IDifferentiatorProvider EnterpriseDifferentiator { get; set; }
        public IDifferentiatorProvider ConfigurationFromDatabaseDifferentiator { get; set; }

        public IEnumerable<T> Find(IConfigAndVerticalId configAndVertical)
        {
            return Find();
        }
    }
}
