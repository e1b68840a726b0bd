/*
 * Options for reading one relation: a table caption postfix, filters for relation variables keyed
 * by name, and flags for reading the node and relation table captions.
 */
using System.Collections.Generic;
using update.Crm.Contracts.Filters;

namespace update.Crm.Contracts.Services.DataContracts
{
    public class RelationReadOptions
    {
        #region Properties

        public string TableCaptionPostfix{ get; set; }
        public IDictionary<string, IFilterNode> RelationVariableFilters { get; set; }
        public bool ReadNodeTableCaption { get; set; }
        public bool ReadRelationTableCaption { get; set; }

        #endregion
    }
}
