using update.Configuration.Entities;

namespace update.Configuration.Dao.Contracts
{
    /// <summary>
    /// Data access object for one entity type; the generic DAO contracts build on it.
    /// </summary>
    internal interface IDataAccessObject<T> : IDataAccessObject where T : EntityBase
    {
    }
}
