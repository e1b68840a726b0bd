/*
 * Extends the find contract with a LazyLoad switch and a LoadEntity method taking a single entity.
 */
using update.Configuration.Entities;

namespace update.Configuration.Dao.Contracts
{
    internal interface ILazyLoadDao<T> : IFindDao<T> where T : EntityBase
    {
        #region Properties

        bool LazyLoad { get; set; }

        #endregion
        
        #region Methods

        void LoadEntity(T entity);

        #endregion
    }
}
