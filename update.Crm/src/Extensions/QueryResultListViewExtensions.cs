using System;
using System.Linq;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Collections;
using update.Lib.Contracts.Annotations;

namespace update.Crm.Extensions
{
    public static class QueryResultListViewExtensions
    {
        /// <summary>
        /// Prüft, ob Elemente in der Ergebnismenge vorhanden sind.
        /// </summary>
        /// <param name="list">Liste von IBusinessObject Objekten</param>
        [AssertionMethod]
        public static bool IsEmpty([AssertionCondition(AssertionConditionType.IS_NOT_NULL)] this 
            IResultSetListView list)
        {
            // A null list counts as empty, so callers may test without a separate null check; a
            // negative Count is also treated as empty.
            return (list == null) || list.Count <= 0;
        }
    }
}
