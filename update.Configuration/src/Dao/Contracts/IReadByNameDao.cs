/*
 * Data access contract that reads one entity by name within a configuration and vertical.
 */
using update.Configuration.Contracts;
using update.Configuration.Entities;

namespace update.Configuration.Dao.Contracts
{
    internal interface IReadByNameDao<T> : IDataAccessObject<T> where T : EntityBase
    {
        #region Methods

        T ReadByName(IConfigAndVerticalId configAndVertical, string name);

        #endregion
    }
}
