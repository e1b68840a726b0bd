/*
 * Data access contract that reads one entity by ID within a configuration and vertical.
 */
using update.Configuration.Contracts;
using update.Configuration.Entities;

namespace update.Configuration.Dao.Contracts
{
    internal interface IReadByIdDao<T> : IDataAccessObject<T> where T : EntityBase
    {
        #region Methods

        T ReadById(IConfigAndVerticalId configAndVertical, int id);

        #endregion
    }
}
