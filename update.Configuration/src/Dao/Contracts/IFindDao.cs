/*
 * Data access contract that returns all entities of one type for a configuration and vertical.
 */
using System.Collections.Generic;
using update.Configuration.Contracts;
using update.Configuration.Entities;

namespace update.Configuration.Dao.Contracts
{
    internal interface IFindDao<T> : IDataAccessObject<T> where T : EntityBase
    {
        #region Methods

        IEnumerable<T> Find(IConfigAndVerticalId configAndVertical);

        #endregion
    }
}
