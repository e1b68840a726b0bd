/*
 * Holds one sort key for a result set, made of a field id, a sort order, flags and a column alias,
 * and can make an independent copy of itself.
 */
using update.Crm.Contracts.Collections;
using update.Crm.Contracts.Data;
using update.Crm.Core.Contracts;

namespace update.Crm.Collections
{
    internal sealed class ResultSetSortField : IResultSetSortField
    {
        public int FieldId { get; set; }
        public SortOrder SortOrder { get; set; }
        public SortFieldFlags Flags { get; set; }
        public string Alias { get; set; }

        /// <summary>
        /// Copies all four properties into a new instance, so changing the copy's properties leaves
        /// the original unchanged.
        /// </summary>
        public object Clone()
        {
            return new ResultSetSortField 
            {
                FieldId = this.FieldId, 
                SortOrder = this.SortOrder, 
                Flags = this.Flags, 
                Alias = this.Alias
            };
        }
    }
}
