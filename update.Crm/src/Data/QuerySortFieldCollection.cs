/*
 * Sort field collection whose Clone creates a new QuerySortFieldCollection and fills it through
 * BuildClone, so copies keep this type.
 */
using System;
using update.Crm.Collections;
using update.Crm.Contracts.Data;

namespace update.Crm.Data
{
    public class QuerySortFieldCollection : ResultSetSortFieldCollection<IQuerySortField>, IQuerySortFieldCollection
    {
        #region Public Members

        public override Object Clone()
        {
            var copy = new QuerySortFieldCollection();
            BuildClone(copy);
            return copy;
        }
        #endregion Public Members
    }
}
