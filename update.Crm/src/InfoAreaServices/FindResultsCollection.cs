/*
 * Presents a query result set as a list view while keeping the raw query result set reachable, so
 * FindCommand can still walk its business objects.
 */
using System;

using update.Crm.Collections;
using update.Crm.Contracts;
using update.Crm.Contracts.Collections;
using update.Crm.Contracts.Data;
using update.Crm.Contracts.Data.Views;
using update.Crm.Contracts.InfoAreaServices;

namespace update.Crm.InfoAreaServices {
    /// <summary>
    /// Default implementation of <see cref="IFindResultsCollection"/>
    /// </summary>
    public class FindResultsCollection : ResultSetListView, IFindResultsCollection, IQueryResultSetListView {
        private readonly IQueryResultSet _rs;

        public FindResultsCollection(IQueryResultSet rs, String alias) : base(rs, alias) {
            _rs = rs;
        }

        public IQueryResultSet ResultSet {
            get { return _rs; }
        }
    }
}
