/*
 * Result of a relation read: boolean variables keyed by name, the relation and node table
 * captions, and the hierarchy data.
 */
using System.Collections.Generic;

namespace update.Crm.Contracts.Services.DataContracts
{
    public class RelationResult
    {
        #region Properties

        public IDictionary<string, bool> Variables { get; set; }
        public TableCaptionResultItem RelationTableCaption { get; set; }
        public TableCaptionResultItem NodeTableCaption { get; set; }
        public RelationHierarchyData Hierarchy { get; set; }

        #endregion 
    }
}
