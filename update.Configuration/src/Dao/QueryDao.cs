using update.Configuration.Dao.Contracts;
using update.Configuration.Entities;
using update.Lib.Contracts;

namespace update.Configuration.Dao
{
    [Export(typeof(IFindDao<Query>), Scope = "$transient")]
    [Export(typeof(IReadByIdDao<Query>), Scope = "$transient")]
    [Export(typeof(ILazyLoadDao<Query>), Scope = "$transient")]
    internal class QueryDao : QueryDaoBase<Query>
    {
        /// <summary>
        /// Limits queries handled here to rows without a table id. Table-bound queries are left to
        /// other subclasses.
        /// </summary>
        protected override string DefaultCondition { get { return " tableid IS NULL "; } }
    }
}
